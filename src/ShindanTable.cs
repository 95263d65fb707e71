/*
 * Holds the fixed scoring data: the number of question lines per category file and, for each
 * score-table key, the points awarded to answers 0 to 3.
 */
using System.Collections.Generic;


/// <summary>
/// 診断タスクに必要な情報を保持するクラスです。
/// </summary>
public static class ShindanTable
{
	/// <summary>
	/// 基礎1セットの問題数を表します。
	/// </summary>
	public const int QUESTION_BASE_SIZE = 5;

	/// <summary>
	/// カテゴリのMAX値です。
	/// </summary>
	public const int MAX_SCORE = 5000;
	
	/// <summary>
	/// カテゴリと問題ファイルごとの問題数です。
	/// </summary>
	public static Dictionary<string, int> CATEGORY;

	/// <summary>
	/// Keys here are score-table indexes taken from question lines, not categories, so SC here has
	/// nothing to do with the SC category.
	/// </summary>
	public static Dictionary<string, int[]> SCORE;
	
	static ShindanTable ()
	{
		CATEGORY = new Dictionary<string, int> ();
		CATEGORY ["SH"] = 20;
		CATEGORY ["SS"] = 21;
		// Zero means no questions: loadQuestions returns null, next() skips the category,
		// getMaxStep excludes it and commit draws its score at random.
		CATEGORY ["SL"] = 0;
		CATEGORY ["SV"] = 21;
		CATEGORY ["SC"] = 21;
		
		SCORE = new Dictionary<string, int[]> ();
		SCORE ["A"] = new int[4]{0, 1000, 0, 0};
		SCORE ["B"] = new int[4]{1000, 0, 0, 0};
		SCORE ["C"] = new int[4]{0, 500, 1000, 0};
		SCORE ["D"] = new int[4]{0, 1000, 500, 0};
		SCORE ["E"] = new int[4]{500, 0, 1000, 0};
		SCORE ["F"] = new int[4]{500, 1000, 0, 0};
		SCORE ["G"] = new int[4]{1000, 0, 500, 0};
		SCORE ["H"] = new int[4]{1000, 500, 0, 0};
		SCORE ["I"] = new int[4]{0, 333, 666, 1000};
		SCORE ["J"] = new int[4]{0, 333, 1000, 666};
		SCORE ["K"] = new int[4]{0, 666, 333, 1000};
		SCORE ["L"] = new int[4]{0, 666, 1000, 333};
		SCORE ["M"] = new int[4]{0, 1000, 333, 666};
		SCORE ["N"] = new int[4]{0, 1000, 666, 333};
		SCORE ["O"] = new int[4]{333, 0, 666, 1000};
		SCORE ["P"] = new int[4]{333, 0, 1000, 666};
		SCORE ["Q"] = new int[4]{333, 666, 0, 1000};
		SCORE ["R"] = new int[4]{333, 666, 1000, 0};
		SCORE ["S"] = new int[4]{333, 1000, 0, 666};
		SCORE ["T"] = new int[4]{333, 1000, 666, 0};
		SCORE ["U"] = new int[4]{666, 0, 333, 1000};
		SCORE ["V"] = new int[4]{666, 0, 1000, 333};
		SCORE ["W"] = new int[4]{666, 333, 0, 1000};
		SCORE ["X"] = new int[4]{666, 333, 1000, 0};
		SCORE ["Y"] = new int[4]{666, 1000, 0, 333};
		SCORE ["Z"] = new int[4]{666, 1000, 333, 0};
		SCORE ["SA"] = new int[4]{1000, 0, 333, 666};
		SCORE ["SB"] = new int[4]{1000, 0, 666, 333};
		SCORE ["SC"] = new int[4]{1000, 333, 0, 666};
		SCORE ["SD"] = new int[4]{1000, 333, 666, 0};
		SCORE ["SE"] = new int[4]{1000, 666, 0, 333};
		SCORE ["SF"] = new int[4]{1000, 666, 333, 0};
		// Negative entries make updateQuestion draw a random score bounded by 1000 for any answer.
		SCORE ["ZZ"] = new int[4]{-1000, -1000, -1000, -1000};
	}
}
