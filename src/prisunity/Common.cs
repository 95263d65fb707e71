/// <summary>
/// The game's common library namespace, which the scenes name in their using lines.
/// </summary>
namespace prisunity.Common
{
}
