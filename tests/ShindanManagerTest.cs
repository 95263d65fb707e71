/*
 * Tests for the diagnosis flow, checking the manager's question sequence and the result object's
 * scoring, ranking and formatting against the text files under Resources/Data. ShindanManager is
 * driven through updateInput, repeated next/updateQuestion calls and then getResult, while
 * ShindanResult is also exercised on its own for input adjustment, per-answer scaling, commit
 * clamping and output strings. Expected values are rebuilt from the same data files the code
 * reads.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Shindan.Tests
{
	using Xunit;

	public class ShindanManagerTest
	{
		/// <summary>
		/// Reads a data file copied next to the test binaries, one array entry per line; the other
		/// test class reuses it for KR.txt.
		/// </summary>
		public static string[] data (string name)
		{
			return File.ReadAllLines (Path.Combine (AppContext.BaseDirectory, "Resources", "Data", name));
		}

		[Fact]
		public void aWholeDiagnosisGivesSixteenQuestionsAndAResultFromTheData ()
		{
			ShindanManager sm = new ShindanManager (new TextFile ("Data"), 4);
			sm.updateInput (new ShindanPersonalInput { income = 3, age = 2, sex = 1, partner = 0 });
			List<Question> asked = new List<Question> ();
			Question q;
			// next returns null once the diagnosis is over; every question is answered with its
			// last option, and the step counter must match the number answered so far.
			while ((q = sm.next ()) != null) {
				q.userSelectedIndex = q.selectionSize - 1;
				sm.updateQuestion (q);
				asked.Add (q);
				Assert.Equal (asked.Count, sm.getStep ());
			}
			Assert.Equal (16, asked.Count);
			Assert.Equal (16, sm.getMaxStep ());
			// No category/number pair repeats, and SL is never asked while each other category
			// gets four questions.
			Assert.Equal (16, asked.Select (a => a.category + a.questionNumber).Distinct ().Count ());
			foreach (string c in new[] { "SH", "SS", "SV", "SC" }) {
				Assert.Equal (4, asked.Count (a => a.category == c));
			}
			Question first = asked [0];
			// The question text is the third '#'-separated field of the line at questionNumber in
			// the category's file.
			Assert.Equal (data (first.category + ".txt") [first.questionNumber].Split ('#') [2], first.question);

			ShindanResult r = sm.getResult ();
			Assert.Same (r, sm.getResult ());
			Assert.Equal (r.scores.Values.Sum (), r.total);

			string[] ks = data ("KS.txt");
			// KS.txt holds a "@category" marker; the summary is the line right after it plus the
			// line chosen by summaryId below that.
			int at = Array.IndexOf (ks, "@" + r.getHighestCategory ());
			Assert.Equal (new[] { ks [at + 1], ks [at + 2 + r.summaryId] }, r.summary);

			string[] kd = data ("KD.txt");
			int[] ids = r.detailIds.Split (',').Select (int.Parse).ToArray ();
			Assert.Equal (3, ids.Distinct ().Count ());
			Assert.Equal (string.Join ("\n", ids.Select (i => kd [i])), r.detail);

			string[] kr = data ("KR.txt");
			// Ranks are the first KR line whose threshold the total reaches, so the lines run from
			// highest threshold down.
			int rank = Array.FindIndex (kr, l => r.total >= int.Parse (l.Split ('#') [0]));
			Assert.Equal (rank, r.getMyRank ().number);
			Assert.Equal (kr [rank].Split ('#') [2], r.getMyRank ().name);

			// Total counts in units of 万 and fraction holds the remaining 円, so only total % 10000
			// appears before 万.
			Assert.EndsWith ((r.total % 10000) + " 万 " + r.fraction + " 円", r.getTotalPrice ());
			Assert.Equal (string.Format ("{0:X}S{1:X}S{2:X}S{3:X}S{4:X}S{5:X}S{6}S{7}", r.scores ["SH"], r.scores ["SS"], r.scores ["SL"],
				r.scores ["SV"], r.scores ["SC"], r.fraction, r.summaryId, string.Join ("P", ids)), r.getViewParameter ());
		}

		/// <summary>
		/// Each row gives income, age, sex, partner, then the expected SH, SS, SV and SC; SL is
		/// expected to stay 0.
		/// </summary>
		[Theory]
		[InlineData (0, 0, 0, 0, 0, -500, 0, 0)]
		[InlineData (3, 7, 0, 0, 0, 30, 0, -100)]
		[InlineData (1, 2, 2, 3, -100, 10, 0, 0)]
		[InlineData (1, 2, 0, 3, -100, 10, 50, 200)]
		[InlineData (1, 2, 1, 3, 100, 10, 150, 200)]
		[InlineData (1, 2, 0, 1, -100, 10, 0, 200)]
		[InlineData (1, 2, 0, 2, 80, 10, 70, 200)]
		public void personalInputAdjustsTheScores (int income, int age, int sex, int partner, int sh, int ss, int sv, int sc)
		{
			ShindanResult r = new ShindanResult (4);
			r.updateInput (new ShindanPersonalInput { income = income, age = age, sex = sex, partner = partner });
			Assert.Equal (new[] { sh, ss, 0, sv, sc }, new[] { r.scores ["SH"], r.scores ["SS"], r.scores ["SL"], r.scores ["SV"], r.scores ["SC"] });
		}

		[Fact]
		public void answersAreScaledByFiveQuestionSizesAndZZIsRandom ()
		{
			ShindanResult four = new ShindanResult (4);
			four.updateQuestion (new Question { category = "SV", scoreTableIndex = "C", userSelectedIndex = 2 });
			Assert.Equal (1250, four.scores ["SV"]);
			ShindanResult five = new ShindanResult (5);
			five.updateQuestion (new Question { category = "SV", scoreTableIndex = "SD", userSelectedIndex = 2 });
			// Size 4 with table C and option 2 gives 1250; size 5 with table SD and option 2 gives
			// 666.
			Assert.Equal (666, five.scores ["SV"]);

			HashSet<int> drawn = new HashSet<int> ();
			// ZZ draws a value in 0..1249; over 200 draws more than ten distinct values shows it
			// is not fixed.
			for (int i = 0; i < 200; i++) {
				ShindanResult r = new ShindanResult (4);
				r.updateQuestion (new Question { category = "SC", scoreTableIndex = "ZZ", userSelectedIndex = 1 });
				Assert.InRange (r.scores ["SC"], 0, 1249);
				drawn.Add (r.scores ["SC"]);
			}
			Assert.True (drawn.Count > 10);
		}

		[Fact]
		public void commitClampsEachCategoryAndDrawsLuck ()
		{
			ShindanResult r = new ShindanResult (4);
			r.scores ["SH"] = 6000;
			r.scores ["SS"] = -300;
			r.scores ["SV"] = 1200;
			// Scores are clamped to 0..5000 and SL is drawn, so the total is 5000 + 0 + 1200 + 0
			// for SC = 6200 plus SL.
			r.commit (new ShindanResourceLoader (new TextFile ("Data"), 4));
			Assert.Equal (5000, r.scores ["SH"]);
			Assert.Equal (0, r.scores ["SS"]);
			Assert.InRange (r.scores ["SL"], 0, 4 * 1249);
			Assert.Equal (6200 + r.scores ["SL"], r.total);
			Assert.InRange (r.fraction, 0, 9999);
			Assert.InRange (r.summaryId, 0, 3);
		}

		[Fact]
		public void totalPriceShowsOkuOnlyFromTenThousandMan ()
		{
			// 12345 splits into 1 億 and 2345 万; at 9999 the 億 part is left out.
			ShindanResult r = new ShindanResult (4) { total = 12345, fraction = 678 };
			Assert.Equal ("1 億 2345 万 678 円", r.getTotalPrice ());
			r.total = 9999;
			Assert.Equal ("9999 万 678 円", r.getTotalPrice ());
		}

		[Fact]
		public void aTieGoesToTheFirstCategory ()
		{
			ShindanResult r = new ShindanResult (4);
			// All scores at zero yield SH; with SS and SV both at 300, SS wins because it comes
			// earlier.
			Assert.Equal ("SH", r.getHighestCategory ());
			r.scores ["SV"] = 300;
			r.scores ["SS"] = 300;
			Assert.Equal ("SS", r.getHighestCategory ());
		}

		[Fact]
		public void personalQuestionsAreKeyedByTheirLabels ()
		{
			ShindanManager sm = new ShindanManager (new TextFile ("Data"), 4);
			Dictionary<string, List<string>> q = sm.getPersonalQuestionsByLabel ();
			Assert.Equal (new[] { "年収", "年齢", "性別", "パートナー" }, q.Keys);
			Assert.Equal (new[] { 6, 8, 3, 5 }, q.Values.Select (v => v.Count));
			// The first entry of each personal question is its label, so skipping it leaves the
			// options.
			Assert.Equal (q ["年齢"], sm.getPersonalQuestions () [1].Skip (1));
		}
	}
}
