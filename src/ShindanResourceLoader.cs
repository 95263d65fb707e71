/*
 * Reads the diagnosis text files through the TextFile handle; each line holds '#'-separated
 * fields. It picks a random set of questions per category, supplies the summary and detail lines
 * used by a committed result, and loads the rank table and the personal question choices.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// 診断タスクを実行する際に問題を作成するクラスです。
/// </summary>
public class ShindanResourceLoader
{
	private TextFile dir;

	private int questionSize;
		
	public ShindanResourceLoader (TextFile dir, int questionSize)
	{
		this.dir = dir;
		this.questionSize = questionSize;
	}	
	
	public string [] getSummary (string category, int index)
	{
		string[] ret = new string[2];
		// The section header is a line starting with '@' plus the category. The first line after
		// the header goes to ret[0], and the line index + 2 after the header goes to ret[1], so
		// index 2 takes the fourth line.
		category = "@" + category;
		int state = -1;
		foreach (string one in this.dir.line ("KS.txt")) {
			if (state == -1) {
				if (one.StartsWith (category)) {
					state = 0;
				}
				continue;
			}
			
			if (state == 0) {
				ret [0] = one;
				state++;
				continue;
			}

			if (state == index + 1) {
				ret [1] = one;
				break;
			} 
			state++;
		}

		// Fails only when no header matched; a section that is too short leaves ret[1] null.
		Assert.check (state != -1, "Invalid status");
		
		return ret;
	}
	
	/// <summary>
	/// Draws three distinct lines of KD.txt. ret[0] is those lines joined by "\n" in the order
	/// drawn and ret[1] their zero-based line numbers joined by ",".
	/// </summary>
	public string [] getDetail ()
	{
		List<string> lines = new List<string> (this.dir.line ("KD.txt"));
		int[] numbers = new int[lines.Count];
		for (int i = 0; i < numbers.Length; i++) {
			numbers [i] = i;
		}
		// The index list is reordered so its first three entries choose the lines, which means
		// KD.txt needs at least three lines.
		numbers = RandomUtil.randomize<int> (numbers);
		
		string[] ret = new string[2];
		ret [0] = string.Join ("\n", lines [numbers [0]], lines [numbers [1]], lines [numbers [2]]);
		ret [1] = string.Join (",", numbers [0], numbers [1], numbers [2]);
		return ret;
	}
	
	
	public List<ShindanRank> loadRanks ()
	{
		List<ShindanRank> ret = new List<ShindanRank> ();
		int number = 0;
		foreach (string one in this.dir.line ("KR.txt")) {
			string[] data = one.Split ('#');
			ShindanRank r = new ShindanRank ();
			// number is the zero-based line position. getMyRank takes the first rank whose score
			// the total reaches, so KR.txt lines must run from the highest score down.
			r.number = number++;
			r.score = int.Parse (data [0]);
			r.rank = data [1];
			r.name = data [2];
			ret.Add (r);
		}
		
		return ret;
	}
	
	public List<List<string>> loadPersonalQuestions ()
	{
		List<List<string>> ret = new List<List<string>> ();
		foreach (string one in this.dir.line ("PQ.txt")) {
			List<string> l = new List<string> ();
			// Every field, including the first, becomes a dropdown item.
			foreach (string s in one.Split('#')) {
				l.Add (s);
			}
			ret.Add (l);
		}
		
		return ret;
	}
	
	/// <summary>
	/// Reads the same file as loadPersonalQuestions, keyed by the first field. A duplicate first
	/// field makes Dictionary.Add throw.
	/// </summary>
	public Dictionary<string, List<string>> loadPersonalQuestionsByLabel ()
	{
		Dictionary<string, List<string>> ret = new Dictionary<string, List<string>> ();
		foreach (string one in this.dir.line ("PQ.txt")) {
			List<string> l = new List<string> ();
			
			string key = null;
			foreach (string s in one.Split('#')) {
				if (key == null) {
					key = s;
				} else {
					l.Add (s);
				}
			}
			ret.Add (key, l);
		}
		
		return ret;
	}
	
	
	public Question [] loadQuestions (string category)
	{
		int size = ShindanTable.CATEGORY [category];
		// A category with zero questions, SL in ShindanTable, yields null so that next() moves on.
		if (size == 0) {
			return null;
		}
		
		int[] selectedIndex = new int[this.questionSize];
		
		int c = 0;
		// Draws distinct line indices below size and retries on duplicates. questionSize must not
		// exceed size, or this loop never ends.
		while (c < this.questionSize) {
			int i = RandomUtil.nextInt (size);
			
			bool cont = false;
			for (int j = 0; j < c; j++) {
				if (selectedIndex [j] == i) {
					cont = true;
					break;
				}
			}
			
			if (cont) {
				continue;
			} 
			
			selectedIndex [c++] = i;
		}
		
		Array.Sort (selectedIndex);
		
		Question [] ret = new Question[this.questionSize];
		int loadedCount = 0;
		int lineIndex = 0;
		foreach (string one in this.dir.line (category + ".txt")) {
			if (selectedIndex [loadedCount] == lineIndex) {
				ret [loadedCount++] = loadQuestion (category, lineIndex, one);
			} 
			
			if (loadedCount == questionSize) {
				break;
			} else {
				lineIndex++;
			}
		}
		Assert.check (loadedCount == this.questionSize, "Invalid status.");

		return RandomUtil.randomize<Question> (ret);
	}
	
	
	private Question loadQuestion (string category, int number, string line)
	{
		// Line layout is score table key, answer count, question text, then that many answer
		// fields; the count may not exceed the four slots of selectionItems.
		string[] t = line.Split ('#');
		Question ret = new Question ();
		ret.category = category;
		ret.questionNumber = number;
		ret.scoreTableIndex = t [0];
		ret.selectionSize = int.Parse (t [1]);
		ret.question = t [2];
		for (int i = 0; i < ret.selectionSize; i++) {
			ret.selectionItems [i] = t [3 + i];
		}
			
		return ret;
	} 
	
}
