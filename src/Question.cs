/// <summary>
/// 質問データを保持するクラスです。
/// </summary>
public class Question
{
	/// <summary>
	/// 質問のカテゴリです。
	/// </summary>
	public string category;
	
	/// <summary>
	/// カテゴリ内の質問番号です。
	/// </summary>
	public int questionNumber;
	
	/// <summary>
	/// スコア表のインデックスです。(A1など)
	/// </summary>
	public string scoreTableIndex;
	
	/// <summary>
	/// 選択可能な回答の個数です。
	/// </summary>
	public int selectionSize;
	
	/// <summary>
	/// 質問文です。
	/// </summary>
	public string question;
	
	/// <summary>
	/// 回答です。
	/// </summary>
	public string[] selectionItems = new string[4];
	
	/// <summary>
	/// ユーザが選択した回答のインデックスです。
	/// </summary>
	public int userSelectedIndex = -1;
	
	/// <summary>
	/// Debug text. Unused slots in selectionItems are null and show up as empty entries.
	/// </summary>
	public override string ToString ()
	{
		return string.Format ("number={0}, score={1}, size={2}, question={3}, answers={4}",
			questionNumber, scoreTableIndex, selectionSize, question, string.Join (",", selectionItems));
	}
}
