/// <summary>
/// ゲーム情報を保存するクラスです。
/// </summary>
public class Preference
{
	/// <summary>
	/// ダウンロードが成功しているかを示す値です。
	/// </summary>
	public bool isDownloadSuceeded;
	
	/// <summary>
	/// 問題数を示す値です。
	/// </summary>
	public int questionSize = 4;
	
	/// <summary>
	/// 統計自動取得が行われるかを示す値です。
	/// </summary>
	public bool isAutoDownloadEnabled = true;
	
	/// <summary>
	/// 統計ラベル情報です。
	/// </summary>
	public int[] statisticsLabel = new int[0];
	
	/// <summary>
	/// 統計値情報です。
	/// </summary>
	public int[] statisticsValue = new int[0];

}
