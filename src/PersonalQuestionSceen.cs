/*
 * Collects the four personal answers before the questions start. onEnter begins a diagnosis sized
 * from the saved preference and fills one dropdown per personal question line. Each dropdown
 * change stores the chosen index minus one, and the next button appears only once all four values
 * are at least zero. Pressing it applies the input to the result and moves to MainGameSceen.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 個人情報の質問への回答シーンです。
/// </summary>
public class PersonalQuestionSceen : Scene<SceneContext>
{
	GameObject current = null;
	
	GameObject nextButton;
	
	List<UIPopupList> popups;
	
	ShindanPersonalInput input;
	
	public PersonalQuestionSceen () : base()
	{
	}
	
	public override void onExit ()
	{
		current.SetActiveRecursively (false);
		UnityEngine.Object.Destroy (current);
	}

	public override void onEnter (object[] param)
	{
		Preference pref = UnityAppManager.instance.load ();
		context.initShindanManager (pref.questionSize);
		
		this.input = new ShindanPersonalInput ();
		
		context.updateBackground ("BgTree");
		current = (GameObject)Instantiate (context.personalQuestoinScene);

		this.nextButton = GameObject.Find ("NextButton");
		NGUIUtil.dispatchEvent (nextButton, gameObject, "OnNextButtonClick");
		NGUIUtil.show (nextButton, false);

		int count = 0;
		this.popups = new List<UIPopupList> ();
		foreach (List<string> e in context.shindan.getPersonalQuestions ()) {
			GameObject one = GameObject.Find ("DropDown" + (++count) + "/Menu");
			UIPopupList popup = one.GetComponent<UIPopupList> ();
			NGUIUtil.dispatchEvent (popup, gameObject, "OnDropDown" + count + "MenuClick");
			popup.items = e;
			// The line's first field is both an item and the initial selection. It maps to index
			// 0, which is stored as -1, and updateButton treats that as unanswered.
			popup.selection = e [0];
			this.popups.Add (popup);
		}
	}
	
	public void OnNextButtonClick ()
	{
		if (!isInit) {
			return;
		}

		// input is applied once. Clearing it stops a repeated click before the transition from
		// applying the input twice.
		if (this.input != null) {
			context.shindan.updateInput (input);
			this.input = null;
		}

		transit = new SceneTransit (typeof(MainGameSceen));
	}

	public void OnDropDown1MenuClick ()
	{
		if (!isInit) {
			return;
		}
		
		// Picking the third item gives index 2 and stores 1.
		input.income = NGUIUtil.getSelectedIndex (popups [0]) - 1;
		this.updateButton ();
	}
	
	public void OnDropDown2MenuClick ()
	{
		if (!isInit) {
			return;
		}
		
		input.age = NGUIUtil.getSelectedIndex (popups [1]) - 1;
		this.updateButton ();
	}
	
	public void OnDropDown3MenuClick ()
	{
		if (!isInit) {
			return;
		}
		
		input.sex = NGUIUtil.getSelectedIndex (popups [2]) - 1;
		this.updateButton ();
	}
	
	public void OnDropDown4MenuClick ()
	{
		if (!isInit) {
			return;
		}
		
		input.partner = NGUIUtil.getSelectedIndex (popups [3]) - 1;
		this.updateButton ();
	}

	private void updateButton ()
	{
		if (input.age < 0 || input.income < 0 ||
			input.sex < 0 || input.partner < 0 ) {
			NGUIUtil.show (nextButton, false);
			return;
		}
		NGUIUtil.show (nextButton, true);
	}
}
