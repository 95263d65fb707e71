using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using UnityEngine;

namespace Shindan.Tests
{
	using Xunit;

	/// <summary>
	/// Drives the game as the example does: taps are OnClick messages, then one Update.
	/// </summary>
	public abstract class GameTest : IDisposable
	{
		protected SceneController game;

		/// <summary>
		/// Receives everything written to the console from the constructor on, including the URLs
		/// OpenURL prints.
		/// </summary>
		protected StringWriter output = new StringWriter ();

		/// <summary>
		/// The writer in place before the test, put back by Dispose.
		/// </summary>
		private TextWriter console = Console.Out;

		protected GameTest ()
		{
			// Removes saved state from earlier runs, so Persistent.load starts from new objects
			// and the preference.xml check holds.
			if (Directory.Exists (Application.persistentDataPath)) {
				Directory.Delete (Application.persistentDataPath, true);
			}
			// Nothing listens there, so the statistics download fails at once.
			HttpClient.DefaultProxy = new WebProxy ("http://127.0.0.1:9");
			Console.SetOut (output);
			game = MainScene.load ();
			game.Start ();
		}

		public virtual void Dispose ()
		{
			Console.SetOut (console);
		}

		protected void click (string name)
		{
			// Find sees only active objects, so tapping a hidden button throws a
			// NullReferenceException here instead of passing silently.
			GameObject.Find (name).SendMessage ("OnClick");
			game.Update ();
		}

		protected void select (int dropDown, int index)
		{
			UIPopupList menu = GameObject.Find ("DropDown" + dropDown + "/Menu").GetComponent<UIPopupList> ();
			// The setter sends its message only when the value changes, so choosing the item
			// already selected triggers nothing.
			menu.selection = menu.items [index];
			game.Update ();
		}

		protected static string text (string name)
		{
			return GameObject.Find (name).GetComponent<UILabel> ().text;
		}

		protected static float slider (string name)
		{
			return GameObject.Find (name).GetComponent<UISlider> ().sliderValue;
		}

		protected static Color color (string name)
		{
			return GameObject.Find (name).GetComponent<UISlicedSprite> ().color;
		}

		/// <summary>
		/// Plays up to result 1 and gives the scores in 万 that its five bars show.
		/// </summary>
		protected int[] toResult1 ()
		{
			click ("StartGameButton");
			for (int i = 1; i <= 4; i++) {
				select (i, 2);
			}
			click ("NextButton");
			for (int i = 0; i < 16; i++) {
				click ("Answer1");
				click ("NextButton");
			}
			// Each bar's Price label reads like "1234 万円", which parses to 1234.
			return Enumerable.Range (1, 5).Select (i => int.Parse (text ("PriceBar" + i + "/Price").Replace (" 万円", ""))).ToArray ();
		}
	}

	public class SceneTest : GameTest
	{
		[Fact]
		public void titleOpensTheHomepageAndStartsTheQuestions ()
		{
			click ("TorretroBanner");
			Assert.Equal ("http://app.example/ln/top", output.ToString ().Trim ());
			click ("StartGameButton");
			Assert.Null (GameObject.Find ("StartGameButton"));
			Assert.NotNull (GameObject.Find ("DropDown1/Menu"));
		}

		[Fact]
		public void personalQuestionsShowThePQLinesAndNextOnceAllAreAnswered ()
		{
			click ("StartGameButton");
			string[] pq = ShindanManagerTest.data ("PQ.txt");
			for (int i = 1; i <= 4; i++) {
				UIPopupList menu = GameObject.Find ("DropDown" + i + "/Menu").GetComponent<UIPopupList> ();
				// Each PQ.txt line holds one menu's items separated by '#', and the first item
				// starts selected.
				Assert.Equal (pq [i - 1].Split ('#'), menu.items);
				Assert.Equal (menu.items [0], menu.selection);
				// Next stays hidden until the fourth menu has been changed.
				Assert.Null (GameObject.Find ("NextButton"));
				select (i, 1);
			}
			click ("NextButton");
			Assert.Equal ("質問1", text ("Number"));
		}

		[Fact]
		public void questionsFollowTheStepAndTheLastLeadsToResult1 ()
		{
			click ("StartGameButton");
			for (int i = 1; i <= 4; i++) {
				select (i, 1);
			}
			click ("NextButton");
			for (int step = 1; step <= 16; step++) {
				Assert.Equal ("質問" + step, text ("Number"));
				// The bar fills by step over 16: step 4 gives 0.25, the last step 1.
				Assert.Equal (step / 16f, slider ("ProgressBar"));
				Assert.Null (GameObject.Find ("NextButton"));
				click ("Answer2");
				Assert.True (GameObject.Find ("Answer2").GetComponent<UICheckbox> ().isChecked);
				Assert.Equal (step == 16 ? "診断する" : "次へ", text ("NextButton/Label"));
				click ("NextButton");
			}
			Assert.NotNull (GameObject.Find ("PriceBar5"));
		}

		[Fact]
		public void result1ShowsThePriceTheRankAndTheHighestCategoryRed ()
		{
			int[] scores = toResult1 ();
			int total = scores.Sum ();
			// The total is in 万: 12345 shows as "1 億 2345 万 N 円", 800 as "800 万 N 円"; the 円 digits
			// are not checked.
			Assert.Matches ("^値段は \\[FF0000\\]" + (total >= 10000 ? total / 10000 + " 億 " : "") + total % 10000 + " 万 \\d+ 円\\[-\\] です。$", text ("PriceLabel"));
			string[] kr = ShindanManagerTest.data ("KR.txt");
			// KR.txt lines are threshold#rank#name; the rank is the first line whose threshold the
			// total reaches.
			int rank = Array.FindIndex (kr, l => total >= int.Parse (l.Split ('#') [0]));
			string[] r = kr [rank].Split ('#');
			Assert.Equal ("第" + (rank + 1) + "位「[00FFFF]" + r [2] + "[-]」(" + r [1] + "ランク)です。", text ("RankLabel"));
			int highest = Array.IndexOf (scores, scores.Max ());
			for (int i = 0; i < 5; i++) {
				// A bar is full at 5000 万, so a score of 2500 gives 0.5.
				Assert.Equal (scores [i] / 5000f, slider ("PriceBar" + (i + 1)));
				// Only the first highest score, as IndexOf finds it, is red; the others are green.
				Assert.Equal (i == highest ? Color.red : Color.green, color ("PriceBar" + (i + 1) + "/Foreground"));
			}
		}

		[Fact]
		public void results2And3ShowTheSummaryAndTheDetail ()
		{
			int[] scores = toResult1 ();
			click ("NextButton");
			string[] ks = ShindanManagerTest.data ("KS.txt");
			// KS.txt has one section per category, headed @SH, @SS, @SL, @SV, @SC in bar order: a
			// title line, then four candidate messages.
			int at = Array.IndexOf (ks, "@" + new[] { "SH", "SS", "SL", "SV", "SC" } [Array.IndexOf (scores, scores.Max ())]);
			// The part of the title inside 「」 is wrapped in the red colour tag.
			Assert.Equal (ks [at + 1].Replace ("「", "「[FF0000]").Replace ("」", "[-]」"), text ("Title/NameLabel"));
			Assert.Contains (text ("Detail/MessageLabel"), ks.Skip (at + 2).Take (4));
			click ("NextButton");
			string[] detail = text ("Detail/MessageLabel").Split ('\n');
			Assert.Equal (3, detail.Intersect (ShindanManagerTest.data ("KD.txt")).Count ());
			click ("BackButton");
			Assert.NotNull (GameObject.Find ("Title/NameLabel"));
			click ("BackButton");
			Assert.NotNull (GameObject.Find ("PriceBar1"));
		}

		[Fact]
		public void result4ShowsTheFallbackStatisticsAndTheShareLinks ()
		{
			int[] scores = toResult1 ();
			click ("NextButton");
			click ("NextButton");
			click ("NextButton");
			// vp is each score in uppercase hex joined by S, so 255 and 16 give FFS10; another S
			// follows.
			string vp = string.Join ("S", scores.Select (s => s.ToString ("X")));
			Assert.StartsWith ("http://twitter.com/share?url=http://app.example/ln/siv?vp=" + vp + "S", output.ToString ());
			// With the download failing, the bars show these counts, and 35918, the largest, fills
			// its bar.
			int[] fallback = { 598, 10798, 23358, 35918, 16424, 13537, 2299 };
			string[] kr = ShindanManagerTest.data ("KR.txt");
			int rank = Array.FindIndex (kr, l => scores.Sum () >= int.Parse (l.Split ('#') [0]));
			for (int i = 0; i < 7; i++) {
				string[] r = kr [i].Split ('#');
				Assert.Equal (fallback [i] + " 人", text ("StatisticsBar" + (i + 1) + "/People"));
				Assert.Equal (r [0] + "万円以上(" + r [1] + ")", text ("StatisticsBar" + (i + 1) + "/StatusName"));
				Assert.Equal (fallback [i] / 35918f, slider ("StatisticsBar" + (i + 1)));
				Assert.Equal (i == rank ? Color.red : Color.cyan, color ("StatisticsBar" + (i + 1) + "/Foreground"));
			}
			Assert.StartsWith ("本統計情報は", text ("StatisticsBottomLabel"));
			Assert.False (File.Exists (Path.Combine (Application.persistentDataPath, "preference.xml")));
			// Cleared so that the Facebook URL is the only output checked next.
			output.GetStringBuilder ().Clear ();
			click ("FacebookButton");
			Assert.StartsWith ("http://www.facebook.com/sharer.php?u=http://app.example/ln/siv?vp=" + vp + "S", output.ToString ());
			click ("BackButton");
			Assert.NotNull (GameObject.Find ("StartGameButton"));
		}

		/// <summary>
		/// Counts its scene callbacks so the test can tell which layer ran.
		/// </summary>
		private class Layer : Scene<SceneManagerContext>
		{
			public int entered, exited, updated;

			public override void onEnter (object[] param)
			{
				entered++;
			}

			public override void onUpdate ()
			{
				updated++;
			}

			public override void onExit ()
			{
				exited++;
			}
		}

		/// <summary>
		/// A subclass of Layer, so GetComponent&lt;Overlay&gt; picks out the overlay alone.
		/// </summary>
		private class Overlay : Layer
		{
		}

		private class LayerManager : SceneManager<SceneManagerContext>
		{
			public override SceneManagerContext init ()
			{
				return new SceneManagerContext { initSceneType = typeof(Layer) };
			}
		}

		[Fact]
		public void anOverlayReturnsToTheSceneBeneathWithoutEnteringItAgain ()
		{
			LayerManager manager = new GameObject ("Layers").AddComponent<LayerManager> ();
			manager.Start ();
			Layer below = manager.gameObject.GetComponent<Layer> ();
			below.transit = new SceneTransit (SceneTransit.TransitType.BeginOverlay, typeof(Overlay));
			manager.Update ();
			Overlay above = manager.gameObject.GetComponent<Overlay> ();
			// Beginning the overlay enters it, while the layer beneath has updated once and has
			// not exited.
			Assert.Equal (new[] { 1, 0, 1 }, new[] { above.entered, below.exited, below.updated });
			manager.Update ();
			Assert.Equal (new[] { 1, 1 }, new[] { above.updated, below.updated });
			above.transit = new SceneTransit (SceneTransit.TransitType.EndOverlay, null);
			manager.Update ();
			manager.Update ();
			// Ending the overlay exits it, and the layer beneath updates again without a second
			// onEnter or any onExit.
			Assert.Equal (new[] { 1, 1, 0, 2 }, new[] { above.exited, below.entered, below.exited, below.updated });
		}
	}
}
