using System;
using System.Collections.Generic;

/// <summary>
/// 乱数を扱うユーティリティクラスです。
/// </summary>
public static class RandomUtil
{
	private static Random random = new Random ();
	
	/// <summary>
	/// A random number in [0, max).
	/// </summary>
	public static int nextInt (int max)
	{
		return random.Next (max);
	}
	
	/// <summary>
	/// A new array of the size items, in random order.
	/// </summary>
	public static T[] randomize<T> (IEnumerable<T> items, int size)
	{
		T[] ret = new T[size];
		int i = 0;
		foreach (T one in items) {
			ret [i++] = one;
		}
		for (int j = size - 1; j > 0; j--) {
			int k = nextInt (j + 1);
			T t = ret [j];
			ret [j] = ret [k];
			ret [k] = t;
		}
		return ret;
	}
	
	/// <summary>
	/// The same items in random order.
	/// </summary>
	public static T[] randomize<T> (T[] items)
	{
		return randomize (items, items.Length);
	}
}
