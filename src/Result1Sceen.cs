/*
 * Shows the committed result: the total price, the matched rank, and one price bar per category,
 * with the highest category drawn in red. It also starts the statistics upload when the total
 * differs from the one this reused scene instance last sent.
 */
using System;
using UnityEngine;

public class Result1Sceen : Scene<SceneContext>
{
	GameObject current = null;
	
	int total;
	
	public Result1Sceen () : base()
	{
	}

	public override void onExit ()
	{
		current.SetActiveRecursively (false);
		UnityEngine.Object.Destroy (current);
	}

	public override void onEnter (object[] param)
	{
		ShindanResult result = context.shindan.getResult ();
		ShindanRank rank = result.getMyRank ();
		// The field starts at 0 and persists across entries because the manager caches this scene.
		// A repeat visit with the same total therefore starts no new download.
		if (this.total != result.total) {
			this.total = result.total;
			StartCoroutine (UnityAppManager.instance.download (result.total));
		}
		
		context.updateBackground ("BgPlanet");

		current = (GameObject)Instantiate (context.result1Scene);
		NGUIUtil.setLabel ("PriceLabel", "値段は [FF0000]{0}[-] です。", result.getTotalPrice ());
		// rank.number is zero-based, so 1 is added for display.
		NGUIUtil.setLabel ("RankLabel", "第{0}位「[00FFFF]{1}[-]」({2}ランク)です。", rank.number + 1, rank.name, rank.rank);
		
		GameObject nextButton = GameObject.Find ("NextButton");
		NGUIUtil.dispatchEvent (nextButton, gameObject, "OnNextButtonClick");
		
		string highestName = result.getHighestCategory();
		int count = 0;
		foreach (string name in ShindanTable.CATEGORY.Keys) {
			int price = result.scores [name];
			GameObject obj = GameObject.Find ("PriceBar" + (++count));
			NGUIUtil.setChildLabel (obj, "Price", "{0} 万円", price);
			UISlider slider = obj.GetComponentInChildren<UISlider> ();
			NGUIUtil.setProgress (slider, price, ShindanTable.MAX_SCORE);	
			foreach (UISlicedSprite sprite in obj.GetComponentsInChildren<UISlicedSprite>()) {
				if (sprite.name == "Foreground") {
					sprite.color = (highestName == name ? Color.red : Color.green);
					break;
				}
			}
		}
		
	}
	
	public void OnNextButtonClick () {
		if (!isInit) {
			return;
		}
		transit = new SceneTransit (typeof(Result2Sceen));
	}

}
