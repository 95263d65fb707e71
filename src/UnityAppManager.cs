/*
 * Shared singleton for app-wide services. It opens the home and share pages, reads and writes the
 * Preference through Persistent under one key, and runs a coroutine that fetches a config file,
 * posts the result total to the statistics address named there and stores the returned statistics
 * in the preference.
 */
using System;
using System.Xml;
using System.Collections;
using UnityEngine;

/// <summary>
/// Rizria固有の共通機能を実装するクラスです。
/// </summary>
public class UnityAppManager
{
	public static UnityAppManager instance = new UnityAppManager ();
	
	private const string HOMEPAGE = "http://app.example/ln/top";

	private  const string VIEWURL = "http://app.example/ln/siv";
	
	private const string CONFIG_URL = "http://app.example/ln/app/shindan.xml";
	
	public UnityAppManager ()
	{
	}
	
	/// <summary>
	/// Homepageを起動します。
	/// </summary>
	public void openTorretro ()
	{
		Application.OpenURL (HOMEPAGE);
	}
	
	public void openTweet (ShindanResult result)
	{
		// The share link carries the result's view parameter after the view page address.
		string s = string.Format ("http://twitter.com/share?url={0}?vp={1}" + 
			"&text=%e8%87%aa%e5%b7%b1%e4%be%a1%e5%80%a4%e8%a8%ba%e6%96%ad%e3%82%a2%e3%83%97%e3%83%aa%e3%80%8c%e8%a8%ba%e6%96%ad%e5%90%9b%e3%80%8d%e8%a8%ba%e6%96%ad%e7%b5%90%e6%9e%9c&lang=ja&hashtags=%e8%a8%ba%e6%96%ad%e5%90%9b", 
			VIEWURL, result.getViewParameter ());
		Application.OpenURL (s);
	}
	
	public void openFacebook (ShindanResult result)
	{
		string s = string.Format ("http://www.facebook.com/sharer.php?u={0}?vp={1}" +
			"&t=%e8%87%aa%e5%b7%b1%e4%be%a1%e5%80%a4%e8%a8%ba%e6%96%ad%e3%82%a2%e3%83%97%e3%83%aa%e3%80%8c%e8%a8%ba%e6%96%ad%e5%90%9b%e3%80%8d%e8%a8%ba%e6%96%ad%e7%b5%90%e6%9e%9c",
			VIEWURL, result.getViewParameter ());
		Application.OpenURL (s);
	}
	
	/// <summary>
	/// アプリケーションの設定情報を読み込みます。
	/// </summary>
	/// <returns>
	/// 取得した情報です。
	/// </returns>
	public Preference load ()
	{
		return Persistent.load<Preference> ("preference");
	}
	
	/// <summary>
	/// アプリケーションの設定情報を保存します。
	/// </summary>
	public void save (Preference preference)
	{
		Persistent.save (preference, "preference");
	}
	
	/// <summary>
	/// 統計情報をダウンロードするスレッドです。
	/// </summary>
	/// <returns>
	/// スレッドハンドラです。
	/// </returns>
	public IEnumerator download (int total)
	{
		Preference pref = this.load ();
		if (pref.isAutoDownloadEnabled) {
			string statisticsUrl = null;
			bool statisticsAvailable = false;
			using (WWW www = new WWW(CONFIG_URL)) {
				yield return www;
				if (www.error != null) {
					Debug.Log (www.error);
				} else {
					XmlDocument doc = new XmlDocument ();
					doc.LoadXml (www.text);
					// Only the first /url/statistics node is read: its text is the upload address,
					// and its enabled attribute, parsed as a bool, gates the upload.
					XmlNode statisticsNode = doc.SelectNodes ("/url/statistics").Item (0);
					statisticsUrl = statisticsNode.InnerText;
					statisticsAvailable = bool.Parse (statisticsNode.Attributes ["enabled"].InnerText);
				}
			}
			
			// Stays false when the config request failed, so no upload follows.
			if (statisticsAvailable) {
				WWWForm form = new WWWForm ();
				form.AddField ("price", total.ToString ());
				form.AddField ("hash", HashUtil.hash (total));
				using (WWW www = new WWW(statisticsUrl,form)) {
					yield return www;
					if (www.error != null) {
						Debug.Log (www.error);
					} else {
						// The reply layout is labels#values, each a comma-separated list of
						// integers; the preference is saved only on a successful reply.
						string[] download = www.text.Split ('#');
						pref.statisticsLabel = parseIntArray (download [0].Split (','));
						pref.statisticsValue = parseIntArray (download [1].Split (','));
						pref.isDownloadSuceeded = true;
						this.save (pref);
					}
				}
			}
		}
	}
	
	private int[] parseIntArray (string[] values)
	{
		if (values.Length == 0) {
			return new int[0];
		}
		int[] ret = new int[values.Length];
		for (int i = 0; i < values.Length; i ++) {
			int j = 0;
			// TryParse leaves 0 on failure, so "3,x,5" becomes 3, 0, 5.
			int.TryParse (values [i], out j);
			ret [i] = j;
		}
		return ret;
	}
}
