using System.Security.Cryptography;
using System.Text;

/// <summary>
/// ハッシュ値を計算するクラスです。
/// </summary>
public static class HashUtil
{
	/// <summary>
	/// The lowercase hex MD5 of the number's decimal text.
	/// </summary>
	public static string hash (int value)
	{
		byte[] data = MD5.HashData (Encoding.UTF8.GetBytes (value.ToString ()));
		StringBuilder ret = new StringBuilder ();
		foreach (byte b in data) {
			ret.Append (b.ToString ("x2"));
		}
		return ret.ToString ();
	}
}
