/*
 * Third result screen, built like the second: planet background, a result3Scene instance, next and
 * back buttons bound to handlers, and the result's detail text in the message label. Next goes to
 * Result4Sceen and back to Result2Sceen, and the instance is deactivated and destroyed on exit.
 */
using UnityEngine;

using prisunity;
using prisunity.Common;

public class Result3Sceen : Scene<SceneContext> {
	private GameObject current;
	
	public override void onExit() {
		// 親のオブジェクトを削除して、まとめてゲームオブジェクトを削除する
		current.SetActiveRecursively(false);
		Destroy(current);
	}
	
	public override void onEnter(object[] param) {
		context.updateBackground("BgPlanet");
		current = (GameObject)Instantiate(context.result3Scene);
		
		var nextButton = GameObject.Find("NextButton");
		NGUIUtil.dispatchEvent(nextButton, gameObject, "OnNextButtonClick");
		
		var backButton = GameObject.Find("BackButton");
		NGUIUtil.dispatchEvent(backButton, gameObject, "OnBackButtonClick");
		
		var result = context.shindan.getResult();
		NGUIUtil.setLabel("Detail/MessageLabel", result.detail);
	}
	
	public void OnNextButtonClick() {
		if(isInit) {
			transit = new SceneTransit(typeof(Result4Sceen));
		}
	}
	
	public void OnBackButtonClick() {
		if(isInit) {
			transit = new SceneTransit(typeof(Result2Sceen));
		}
	}
}
