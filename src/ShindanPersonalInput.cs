/// <summary>
/// 個人情報の質問への回答を保持するクラスです。
/// </summary>
public class ShindanPersonalInput
{
	/// <summary>
	/// 収入の回答です。-1は未回答です。
	/// </summary>
	public int income = -1;
	
	/// <summary>
	/// 年齢の回答です。-1は未回答です。
	/// </summary>
	public int age = -1;
	
	/// <summary>
	/// 性別の回答です。-1は未回答です。
	/// </summary>
	public int sex = -1;
	
	/// <summary>
	/// パートナーの回答です。-1は未回答です。
	/// </summary>
	public int partner = -1;
}
