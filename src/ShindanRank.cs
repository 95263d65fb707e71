/// <summary>
/// 診断結果ランキングを表現するクラスです。
/// </summary>
public class ShindanRank
{
	/// <summary>
	/// ランクの順位です。
	/// </summary>
	public int number;
	
	/// <summary>
	/// 値段です。
	/// </summary>
	public int score;
	
	/// <summary>
	/// 文字で表したレベルです。
	/// </summary>
	public string rank;
	
	/// <summary>
	/// 詳細説明文です。
	/// </summary>
	public string name;
	
	/// <summary>
	/// The score field is left out of this debug text.
	/// </summary>
	public override string ToString ()
	{
		return string.Format("rank=[{0},{1},{2}]", number, rank, name);
	}
}
