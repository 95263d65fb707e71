/*
 * Accumulates per-category scores from answered questions and personal input. On commit it fills
 * the SL score at random, clamps every score to 0..MAX_SCORE, totals the scores and draws the
 * summary, detail and rank data from the loader. The getters format the outcome as price text, a
 * rank and a compact share parameter.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// 診断結果を集計するクラスです。
/// </summary>
public class ShindanResult
{
	private int questionSize;
	
	public bool committed;
	
	public List<ShindanRank> ranks;
		
	public int total;
	
	public int fraction;
	
	public Dictionary<string, int> scores;
	
	public int summaryId;
	
	public string[] summary;
	
	public string detailIds;
	
	public string detail;
	
	
	public ShindanResult (int questionSize)
	{
		this.questionSize = questionSize;
		this.committed = false;
		this.scores = new Dictionary<string, int> ();
		foreach (string s in ShindanTable.CATEGORY.Keys) {
			this.scores [s] = 0;
		}
	}
	
	public string getViewParameter ()
	{
		// Scores and fraction are printed in hex and the fields are joined by 'S', with commas in
		// the detail ids turned into 'P'; for example, SH 1500 becomes 5DC. detailIds is set only
		// by commit.
		return string.Format ("{0,0:X}S{1,0:X}S{2,0:X}S{3,0:X}S{4,0:X}S{5,0:X}S{6}S{7}", 
			scores ["SH"], scores ["SS"], scores ["SL"], scores ["SV"], scores ["SC"], fraction, summaryId, detailIds.Replace (',', 'P'));
	}	
	
	
	public string getTotalPrice ()
	{
		string ret = string.Empty;
		// total is counted in units of ten thousand, so 12345 prints as 1 億 2345 万 followed by the
		// fraction in yen.
		if (this.total >= 10000) {
			ret += (this.total/10000) + " 億 ";
		}
		ret += (this.total % 10000) + " 万 ";
		ret += this.fraction + " 円";
		return ret;
	}
	
	public string getHighestCategory ()
	{
		string ret = null;
		int score = -1;
		foreach (KeyValuePair<string, int> e in this.scores) {
			// The comparison is strictly greater, so on a tie the first key enumerated wins, and
			// all-zero scores still return a key.
			if (e.Value > score) {
				score = e.Value;
				ret = e.Key;
			}
		}			
		
		return ret;
	}

	public ShindanRank getMyRank ()
	{
		foreach (ShindanRank r in this.ranks) {
			if (this.total >= r.score) {
				return r;
			}
		}
		
		// Null when the total is below every rank score.
		return null;
	}
	
	public void commit (ShindanResourceLoader loader)
	{
		this.total = 0;
		
		for (int i = 0; i < this.questionSize; i ++) {
			// SL has no questions, so its score is questionSize random draws of nextInt(MAX_SCORE
			// / questionSize); with questionSize 4 that is four draws of nextInt(1250).
			this.scores["SL"] += RandomUtil.nextInt(ShindanTable.MAX_SCORE/this.questionSize);
		}
		
		foreach (string k in ShindanTable.CATEGORY.Keys) {
			if (this.scores [k] > ShindanTable.MAX_SCORE) {
				this.scores [k] = ShindanTable.MAX_SCORE;
			} else if (this.scores [k] < 0) {
				this.scores [k] = 0;
			}
			this.total += this.scores [k];
		}

		this.fraction = RandomUtil.nextInt (10000);
		
		this.summaryId = RandomUtil.nextInt (4);
		this.summary = loader.getSummary (this.getHighestCategory (), this.summaryId);
		string[] d = loader.getDetail();
		this.detail = d[0];
		this.detailIds = d[1];
		
		this.ranks = loader.loadRanks ();
		
		this.committed = true;
	}
	
	public void updateQuestion (Question question)
	{
		int index = question.userSelectedIndex;
		if (index == -1) {
			Assert.fail ("Invalid select: " + question);
		}
		int score = ShindanTable.SCORE [question.scoreTableIndex] [index];
		if (score < 0) {
			// Negative table entries, as in row ZZ, stand for a random score bounded by their
			// magnitude.
			score = RandomUtil.nextInt (-1 * score);
		}
		// Scaling keeps a full category at MAX_SCORE: with questionSize 4 the rate is 1.25, so
		// four 1000-point answers add 5000.
		float rate = (float)ShindanTable.QUESTION_BASE_SIZE / questionSize;
		this.scores [question.category] += (int)(score * rate);
	}
	
	public void updateInput (ShindanPersonalInput input)
	{
		// Fields arrive as dropdown index minus one, so 0 means the second item of its list.
		if (input.income == 0) {
			scores ["SS"] -= 500;
		} else {
			scores ["SS"] += input.income * 10;
		}

		if (input.age == 7) {
			scores ["SC"] -= 100;
		} else {
			scores ["SC"] += input.age * 100;
		}
		
		if (input.sex == 2) {
			scores["SH"] -= 100;
			scores["SC"] -= 200;
			return;
		}
		
		bool isThis;
		bool isMarital;
		// Partners 1 and 3 compare against sex 0, partners 2 and 4 against sex 1, and partners 3
		// and 4 set isMarital. Any other value leaves SH and SV unchanged.
		switch (input.partner) {
		case 1:
			isThis = input.sex == 0;
			isMarital = false;
			break;
		case 2:
			isThis = input.sex == 1;
			isMarital = false;
			break;
		case 3:
			isThis = input.sex == 0;
			isMarital = true;
			break;
		case 4:
			isThis = input.sex == 1;
			isMarital = true;
			break;
		default:
			return;
		}
		
		if (isMarital) {
			if (isThis) {
				scores["SH"] -= 100;
				scores["SV"] += 50;
			} else {
				scores["SH"] += 100;
				scores["SV"] += 150;
			}
		} else {
			if (isThis) {
				scores["SH"] -= 100;
				scores["SV"] = scores["SV"];
			} else {
				scores["SH"] += 80;
				scores["SV"] += 70;
			}
		}
	}
	
	
	public override string ToString ()
	{
		return string.Format ("{0},{1},{2},{3},{4},{5}", 
			total, scores["SH"], scores["SS"], scores["SL"], scores["SV"], scores["SC"]);
	}
}
