/*
 * Shared state handed to the scenes: the scene prefabs, the diagnosis manager and a cached
 * background sprite.
 */
using UnityEngine;

using prisunity;
using prisunity.Common;

public class SceneContext : SceneManagerContext {
	public GameObject titleScene;
	public GameObject personalQuestoinScene;
	public GameObject mainQuestionScene;
	public GameObject result1Scene;
	public GameObject result2Scene;
	public GameObject result3Scene;
	public GameObject result4Scene;
	
	public ShindanManager shindan;
	
	private UIFilledSprite background;
	
	public void initShindanManager(int questionSize) {
		shindan = new ShindanManager(new TextFile("Data"), questionSize);
	}
	
	public void updateBackground(string name) {
		// The sprite is looked up by absolute path only on first use; later calls just swap its
		// sprite name.
		if(background == null) background = GameObject.Find("/Background/Camera/Anchor/Panel/Background").GetComponent<UIFilledSprite>();
		background.spriteName = name;
	}
}
