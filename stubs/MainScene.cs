// Stand-in for what the Unity editor holds: the main scene and the game's seven prefabs, each
// built with just the objects and components that the scenes look up by name. No scene file,
// layout or art: a blank object stands where the editor's would.
using UnityEngine;

public static class MainScene
{
	/// <summary>
	/// Empties the scene, builds the background and the prefabs, and returns the SceneController
	/// that the engine then starts.
	/// </summary>
	public static SceneController load ()
	{
		GameObject.roots.Clear ();
		GameObject background = new GameObject ("Background");
		foreach (string name in new[] { "Camera", "Anchor", "Panel", "Background" }) {
			background = child (background, name);
		}
		background.AddComponent<UIFilledSprite> ();

		// Kept inactive, so that only the instances of the prefabs are found.
		GameObject prefabs = new GameObject ("Prefabs") { active = false };

		GameObject title = child (prefabs, "TitleScene");
		button (title, "TorretroBanner", null);
		button (title, "StartGameButton", "診断スタート");

		GameObject personal = child (prefabs, "PersonalQuestionScene");
		button (personal, "NextButton", "次へ");
		for (int i = 1; i <= 4; i++) {
			child (child (personal, "DropDown" + i), "Menu").AddComponent<UIPopupList> ();
		}

		GameObject question = child (prefabs, "MainQuestionScene");
		child (question, "ProgressBar").AddComponent<UISlider> ();
		label (question, "Number");
		label (question, "Question");
		button (question, "NextButton", "次へ");
		for (int i = 1; i <= 4; i++) {
			GameObject answer = child (question, "Answer" + i);
			answer.AddComponent<UICheckbox> ();
			label (answer, "Label");
		}

		GameObject result1 = child (prefabs, "Result1Scene");
		label (result1, "PriceLabel");
		label (result1, "RankLabel");
		button (result1, "NextButton", "次へ");
		for (int i = 1; i <= 5; i++) {
			bar (result1, "PriceBar" + i, "Price");
		}

		GameObject result2 = child (prefabs, "Result2Scene");
		button (result2, "NextButton", "次へ");
		button (result2, "BackButton", "戻る");
		label (child (result2, "Title"), "NameLabel");
		label (child (result2, "Detail"), "MessageLabel");

		GameObject result3 = child (prefabs, "Result3Scene");
		button (result3, "NextButton", "次へ");
		button (result3, "BackButton", "戻る");
		label (child (result3, "Detail"), "MessageLabel");

		GameObject result4 = child (prefabs, "Result4Scene");
		label (result4, "PriceLabel");
		label (result4, "RankLabel");
		label (result4, "StatisticsBottomLabel");
		for (int i = 1; i <= 7; i++) {
			bar (result4, "StatisticsBar" + i, "People", "StatusName");
		}
		button (result4, "TweetButton", "ツイート");
		button (result4, "FacebookButton", "シェア");
		button (result4, "BackButton", "タイトルへ");

		SceneController ret = new GameObject ("SceneController").AddComponent<SceneController> ();
		ret.titleScene = title;
		ret.personalQuestoinScene = personal;
		ret.mainQuestionScene = question;
		ret.result1Scene = result1;
		ret.result2Scene = result2;
		ret.result3Scene = result3;
		ret.result4Scene = result4;
		return ret;
	}

	private static GameObject child (GameObject parent, string name)
	{
		GameObject ret = new GameObject (name);
		ret.transform.parent = parent.transform;
		return ret;
	}

	private static UILabel label (GameObject parent, string name)
	{
		return child (parent, name).AddComponent<UILabel> ();
	}

	/// <summary>
	/// A slider with the labels and its Foreground sprite as children.
	/// </summary>
	private static void bar (GameObject parent, string name, params string[] labels)
	{
		GameObject ret = child (parent, name);
		ret.AddComponent<UISlider> ();
		foreach (string one in labels) {
			label (ret, one);
		}
		child (ret, "Foreground").AddComponent<UISlicedSprite> ();
	}

	/// <summary>
	/// A button, with a child label when it has a text.
	/// </summary>
	private static void button (GameObject parent, string name, string text)
	{
		GameObject ret = child (parent, name);
		ret.AddComponent<UIButtonMessage> ();
		if (text != null) {
			label (ret, "Label").text = text;
		}
	}
}
