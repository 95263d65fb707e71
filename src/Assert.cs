/*
 * A false condition goes to fail, which only writes the message through Debug.LogError.
 */
using UnityEngine;

/// <summary>
/// 実行時の状態を検証するクラスです。失敗はエラーとして記録され、処理は続きます。
/// </summary>
public static class Assert
{
	public static void check (bool condition, string message)
	{
		if (!condition) {
			fail (message);
		}
	}
	
	public static void fail (string message)
	{
		Debug.LogError (message);
	}
}
