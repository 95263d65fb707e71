/*
 * Builds the context the scenes share: on Android it first initializes the ad banner, then copies
 * the seven scene prefabs from its public fields into a new SceneContext that starts at
 * TitleSceen.
 */
using UnityEngine;

using prisunity;
using prisunity.Common;

public class SceneController : SceneManager<SceneContext> {
	public GameObject titleScene;
	public GameObject personalQuestoinScene;
	public GameObject mainQuestionScene;
	public GameObject result1Scene;
	public GameObject result2Scene;
	public GameObject result3Scene;
	public GameObject result4Scene;
	
	public override SceneContext init() {
		// AdMobの初期化
		if(Application.platform == RuntimePlatform.Android) {
			AdBannerObserver.Initialize("YOUR_ADMOB_PUBLISHER_ID", "test_device_code_here", 30.0f);
		}
		// Each prefab field is copied one-to-one, so adding a scene needs a matching field in both
		// classes.
		return new SceneContext() {
			initSceneType = typeof(TitleSceen),
			titleScene = this.titleScene,
			personalQuestoinScene = this.personalQuestoinScene,
			mainQuestionScene = this.mainQuestionScene,
			result1Scene = this.result1Scene,
			result2Scene = this.result2Scene,
			result3Scene = this.result3Scene,
			result4Scene = this.result4Scene
		};
	}
}
