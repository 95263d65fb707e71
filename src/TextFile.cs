using System.Collections.Generic;
using System.IO;
using UnityEngine;

/// <summary>
/// Resources内のテキストファイルを行単位で読み込むクラスです。
/// </summary>
public class TextFile
{
	private string dir;
	
	public TextFile (string dir)
	{
		this.dir = dir;
	}
	
	/// <summary>
	/// The non-empty lines of the text asset dir/name, the name given with or without ".txt".
	/// </summary>
	public IEnumerable<string> line (string name)
	{
		TextAsset asset = (TextAsset)Resources.Load (dir + "/" + Path.GetFileNameWithoutExtension (name));
		foreach (string one in asset.text.Split ('\n')) {
			string l = one.TrimEnd ('\r');
			if (l.Length > 0) {
				yield return l;
			}
		}
	}
}
