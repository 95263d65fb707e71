// Stand-in for the game's statistics web server: it answers the config XML and counts the posted
// prices per 1000 万, on this machine. A client reaches it for the game's own addresses through
// the proxy http://127.0.0.1:PORT. Not the real server.
using System;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using System.Web;

public static class StatisticsServer
{
	private static HttpListener listener;

	/// <summary>
	/// The counts of the prices per bucket price / 1000, from 0 to 25.
	/// </summary>
	private static int[] counts;

	public static void Start (int port)
	{
		counts = new int[26];
		listener = new HttpListener ();
		listener.Prefixes.Add ("http://+:" + port + "/");
		listener.Start ();
		HttpListener l = listener;
		new Thread (() => {
			try {
				while (true) {
					answer (l.GetContext ());
				}
			} catch (Exception) {
				// Stopped.
			}
		}) { IsBackground = true }.Start ();
	}

	public static void Stop ()
	{
		listener.Close ();
	}

	private static void answer (HttpListenerContext c)
	{
		string path = c.Request.Url.AbsolutePath;
		string body = "";
		if (c.Request.HttpMethod == "GET" && path.EndsWith ("shindan.xml")) {
			body = "<url><statistics enabled=\"true\">" + new Uri (new Uri (c.Request.Url, c.Request.RawUrl), "statistics") + "</statistics></url>";
		} else if (c.Request.HttpMethod == "POST" && path.EndsWith ("/statistics")) {
			string form = new StreamReader (c.Request.InputStream).ReadToEnd ();
			NameValueCollection fields = HttpUtility.ParseQueryString (form);
			int price;
			if (!int.TryParse (fields ["price"], out price) || price < 0 || price / 1000 >= counts.Length) {
				c.Response.StatusCode = 400;
			} else if (fields ["hash"] != HashUtil.hash (price)) {
				c.Response.StatusCode = 403;
			} else {
				counts [price / 1000]++;
				body = string.Join (",", Enumerable.Range (0, counts.Length).Reverse ()) + "#" + string.Join (",", Enumerable.Reverse (counts));
			}
		} else {
			c.Response.StatusCode = 404;
		}
		byte[] data = Encoding.UTF8.GetBytes (body);
		c.Response.OutputStream.Write (data, 0, data.Length);
		c.Response.Close ();
	}
}
