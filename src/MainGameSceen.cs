/*
 * Presents one diagnosis question per entry, taking it from the shared ShindanManager and wiring
 * up to four answer checkboxes and the next button to this component. A checked answer stores its
 * index on the question and reveals the button. Pressing the button scores the question and
 * requests either another MainGameSceen or Result1Sceen.
 */
using System;
using UnityEngine;

public class MainGameSceen : Scene<SceneContext>
{
	GameObject current = null;
	
	GameObject nextButton;
	
	UICheckbox[] answerCheckboxs;

	Question question;
	
	bool isLastQuestion;
	
	public MainGameSceen () : base()
	{
	}
	
	public override void onExit ()
	{
		current.SetActiveRecursively (false);
		UnityEngine.Object.Destroy (current);
	}

	public override void onEnter (object[] param)
	{
		ShindanManager sm = context.shindan;

		this.question = sm.next ();
		Assert.check (question != null, "Invalid transit");
		
		// next() has already advanced the step. With questionSize 4 and a max step of 16, the
		// sixteenth question sees 16 == 16 and is treated as the last.
		isLastQuestion = sm.getStep () == sm.getMaxStep ();
		
		context.updateBackground ("BgTree");
		current = (GameObject)Instantiate (context.mainQuestionScene);
		
		NGUIUtil.setProgress ("ProgressBar", sm.getStep (), sm.getMaxStep ());
		NGUIUtil.setLabel ("Number", "質問{0}", sm.getStep ());
		NGUIUtil.setLabel ("Question", question.question);

		this.nextButton = GameObject.Find ("NextButton");
		NGUIUtil.setChildLabel (nextButton, isLastQuestion ? "診断する" : "次へ");
		NGUIUtil.dispatchEvent (nextButton, gameObject, "OnNextButtonClick");
		// Stays hidden until answer() sees a checked box.
		NGUIUtil.show (nextButton, false);

		GameObject[] answers = new GameObject[4];
		this.answerCheckboxs = new UICheckbox[4];
		
		for (int i = 0; i < 4; i++) {
			answers [i] = GameObject.Find ("Answer" + (i + 1));
			answerCheckboxs [i] = answers [i].GetComponent<UICheckbox> ();
		}
		
		for (int i = 0; i < 4; i++) {
			
			// Slots past selectionSize stay hidden and unwired, and answer() also rejects those
			// indices.
			bool isVisible = i < question.selectionSize;
			if (isVisible) {
				NGUIUtil.setChildLabel (answers [i], question.selectionItems [i]);
				NGUIUtil.dispatchEvent (answerCheckboxs [i], gameObject, "OnAnswer" + (i + 1) + "ButtonClick");
			}
			
			NGUIUtil.show (answers [i], isVisible);
		}
	}

	public void OnAnswer1ButtonClick ()
	{
		// isInit is false while the manager runs onEnter and onExit, and while another scene is
		// entered, so stray calls are ignored.
		if (!isInit) {
			return;
		}
		this.answer (0);
	}

	public void OnAnswer2ButtonClick ()
	{
		if (!isInit) {
			return;
		}
		this.answer (1);
	}

	public void OnAnswer3ButtonClick ()
	{
		if (!isInit) {
			return;
		}
		this.answer (2);
	}

	public void OnAnswer4ButtonClick ()
	{
		if (!isInit) {
			return;
		}
		this.answer (3);
	}
	
	public void OnNextButtonClick ()
	{
		if (!isInit) {
			return;
		}
		context.shindan.updateQuestion (question);
		
		if (isLastQuestion) {
			transit = new SceneTransit (typeof(Result1Sceen));
		} else {
			transit = new SceneTransit (typeof(MainGameSceen));
		}
	}
	
	private void answer (int index)
	{
		if (this.question.selectionSize <= index) {
			return;
		}
		UICheckbox cb = answerCheckboxs [index];
		// Only a checked state is recorded; an unchecked callback leaves the stored index and the
		// button as they were.
		if (cb.isChecked) {
			this.question.userSelectedIndex = index;
			NGUIUtil.show (this.nextButton, true);
		}
	}

}
