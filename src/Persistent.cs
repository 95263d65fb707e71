using System.IO;
using System.Xml.Serialization;
using UnityEngine;

/// <summary>
/// オブジェクトをXMLとして永続化するクラスです。
/// </summary>
public static class Persistent
{
	/// <summary>
	/// Reads key.xml in the persistent data path, or gives a new T when there is no such file.
	/// </summary>
	public static T load<T> (string key) where T : new()
	{
		string path = getPath (key);
		if (!File.Exists (path)) {
			return new T ();
		}
		using (FileStream s = File.OpenRead (path)) {
			return (T)new XmlSerializer (typeof(T)).Deserialize (s);
		}
	}
	
	public static void save<T> (T value, string key)
	{
		Directory.CreateDirectory (Application.persistentDataPath);
		using (FileStream s = File.Create (getPath (key))) {
			new XmlSerializer (typeof(T)).Serialize (s, value);
		}
	}
	
	private static string getPath (string key)
	{
		return Path.Combine (Application.persistentDataPath, key + ".xml");
	}
}
