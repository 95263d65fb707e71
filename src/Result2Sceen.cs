/*
 * Second result screen: on entry it sets the planet background, instantiates result2Scene, binds
 * the next and back buttons and fills two labels from the diagnosis result, removing the instance
 * on exit. Next leads to Result3Sceen, back to Result1Sceen.
 */
using System;

using UnityEngine;

using prisunity;
using prisunity.Common;

public class Result2Sceen : Scene<SceneContext> {
	private GameObject current;
	
	public override void onExit() {
		// 親のオブジェクトを削除して、まとめてゲームオブジェクトを削除する
		current.SetActiveRecursively(false);
		Destroy(current);
	}
	
	public override void onEnter(object[] param) {
		context.updateBackground("BgPlanet");
		current = (GameObject)Instantiate(context.result2Scene);
		
		var nextButton = GameObject.Find("NextButton");
		NGUIUtil.dispatchEvent(nextButton, gameObject, "OnNextButtonClick");
		
		var backButton = GameObject.Find("BackButton");
		NGUIUtil.dispatchEvent(backButton, gameObject, "OnBackButtonClick");

		var result = context.shindan.getResult();
		// The NGUI colour tags show the quoted part in red, e.g. A「B」 becomes A「[FF0000]B[-]」.
		NGUIUtil.setLabel("Title/NameLabel", result.summary[0].Replace("「","「[FF0000]").Replace("」", "[-]」"));
		NGUIUtil.setLabel("Detail/MessageLabel", result.summary[1]);
	}
	
	public void OnNextButtonClick() {
		if(isInit) {
			transit = new SceneTransit(typeof(Result3Sceen));
		}
	}
	
	public void OnBackButtonClick() {
		if(isInit) {
			transit = new SceneTransit(typeof(Result1Sceen));
		}
	}
}
