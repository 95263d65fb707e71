/*
 * Statistics download and preference storage, run against a local stub server. Each test gets its
 * own server on a free loopback port, and HttpClient is proxied to it so requests to the app's
 * statistics URL reach the stub. Prices are posted first, then the UI is walked to the first
 * result screen, which triggers the download saved into the Preference.
 */
using System;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using UnityEngine;

namespace Shindan.Tests
{
	using Xunit;

	public class StatisticsTest : GameTest
	{
		public StatisticsTest ()
		{
			// Binding port 0 lets the system pick a free port, which is released and then given to
			// the stub server.
			TcpListener free = new TcpListener (IPAddress.Loopback, 0);
			free.Start ();
			int port = ((IPEndPoint)free.LocalEndpoint).Port;
			free.Stop ();
			StatisticsServer.Start (port);
			HttpClient.DefaultProxy = new WebProxy ("http://127.0.0.1:" + port);
		}

		public override void Dispose ()
		{
			// The server stops before the base cleanup runs.
			StatisticsServer.Stop ();
			base.Dispose ();
		}

		[Fact]
		public void result1DownloadsTheCountsThatResult4ShowsPerRank ()
		{
			foreach (int price in new[] { 24999, 20000, 19999, 500 }) {
				WWWForm form = new WWWForm ();
				form.AddField ("price", price.ToString ());
				form.AddField ("hash", HashUtil.hash (price));
				Assert.Null (new WWW ("http://app.example/ln/app/statistics", form).error);
			}
			int total = toResult1 ().Sum ();
			Preference pref = UnityAppManager.instance.load ();
			Assert.True (pref.isDownloadSuceeded);
			Assert.Equal (Enumerable.Range (0, 26).Reverse (), pref.statisticsLabel);
			int[] values = new int[26];
			// Bucket l thousand is stored at index 25 - l, so 24999 lands in bucket 24 at index 1;
			// the last entry counts this run's own result.
			values [25 - 24]++;
			values [25 - 20]++;
			values [25 - 19]++;
			values [25 - 0]++;
			values [25 - total / 1000]++;
			Assert.Equal (values, pref.statisticsValue);

			click ("NextButton");
			click ("NextButton");
			click ("NextButton");
			int[] bounds = ShindanManagerTest.data ("KR.txt").Select (l => int.Parse (l.Split ('#') [0])).ToArray ();
			for (int i = 0; i < 7; i++) {
				// A bucket belongs to rank i when l * 1000 reaches bounds[i] but stays under the
				// previous, higher bound.
				int people = Enumerable.Range (0, 26).Where (l => l * 1000 >= bounds [i] && (i == 0 || l * 1000 < bounds [i - 1])).Sum (l => values [25 - l]);
				Assert.Equal (people + " 人", text ("StatisticsBar" + (i + 1) + "/People"));
			}
			Assert.Equal ("", text ("StatisticsBottomLabel"));
		}

		[Fact]
		public void nothingIsDownloadedWhenAutoDownloadIsOff ()
		{
			UnityAppManager.instance.save (new Preference { isAutoDownloadEnabled = false });
			toResult1 ();
			Preference pref = UnityAppManager.instance.load ();
			Assert.False (pref.isDownloadSuceeded);
			// With auto download off, no statistics are stored and the flag stays false.
			Assert.Empty (pref.statisticsValue);
		}

		[Fact]
		public void aPreferenceIsSavedAndLoadedBack ()
		{
			Preference defaults = UnityAppManager.instance.load ();
			Assert.Equal ((false, 4, true, 0, 0), (defaults.isDownloadSuceeded, defaults.questionSize, defaults.isAutoDownloadEnabled,
				defaults.statisticsLabel.Length, defaults.statisticsValue.Length));
			// isAutoDownloadEnabled is not set here, so it loads back as true.
			UnityAppManager.instance.save (new Preference { isDownloadSuceeded = true, questionSize = 5, statisticsLabel = new[] { 1, 0 }, statisticsValue = new[] { 7, 3 } });
			Preference loaded = UnityAppManager.instance.load ();
			Assert.Equal ((true, 5, true), (loaded.isDownloadSuceeded, loaded.questionSize, loaded.isAutoDownloadEnabled));
			Assert.Equal (new[] { 1, 0 }, loaded.statisticsLabel);
			Assert.Equal (new[] { 7, 3 }, loaded.statisticsValue);
		}
	}
}
