/*
 * Title screen: it sets the Title background, instantiates the title prefab and binds the banner
 * and start button. The banner opens Torretro through UnityAppManager and start moves to
 * PersonalQuestionSceen.
 */
using UnityEngine;

using prisunity;
using prisunity.Common;

public class TitleSceen : Scene<SceneContext> {
	private GameObject current;
	
	public override void onExit() {
		// 親のオブジェクトを削除して、まとめてゲームオブジェクトを削除する
		current.SetActiveRecursively(false);
		Destroy(current);
	}
	
	public override void onEnter(object[] param) {
		context.updateBackground("Title");
		current = (GameObject)Instantiate(context.titleScene);
		
		var torretroBanner = GameObject.Find("TorretroBanner");
		NGUIUtil.dispatchEvent(torretroBanner, gameObject, "OnTorretroBannerClick");
		
		var startGameButton = GameObject.Find("StartGameButton");
		NGUIUtil.dispatchEvent(startGameButton, gameObject, "OnStartGameButtonClick");
	}
	
	public void OnTorretroBannerClick() {
		// Handlers act only once isInit is true, so taps before that do nothing.
		if(isInit) {
			UnityAppManager.instance.openTorretro();
		}
	}
	
	public void OnStartGameButtonClick() {
		if(isInit) {
			transit = new SceneTransit(typeof(PersonalQuestionSceen));
		}
	}
}
