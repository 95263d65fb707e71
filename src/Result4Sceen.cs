/*
 * Final result screen: it tallies downloaded statistics per rank, draws one bar per rank with the
 * player's rank in red, shows price and rank labels, binds share and back buttons and opens a
 * tweet at once. onEnter stores the result that the share handlers later reuse.
 */
using System;
using System.Collections.Generic;

using UnityEngine;

using prisunity;
using prisunity.Common;

public class Result4Sceen : Scene<SceneContext> {
	private GameObject current;
	
	/// <summary>
	/// Read by the share handlers, so they rely on onEnter having run first.
	/// </summary>
	private ShindanResult result;
	
	public override void onExit() {
		// 親のオブジェクトを削除して、まとめてゲームオブジェクトを削除する
		current.SetActiveRecursively(false);
		Destroy(current);
	}
	
	public override void onEnter(object[] param) {
		result = context.shindan.getResult();
		
		var rank = result.getMyRank();
		var pref = UnityAppManager.instance.load();
		// Keyed by rank name, so a repeated name keeps only its last entry.
		Dictionary<string, ShindanRank> ranks = new Dictionary<string, ShindanRank>();
		foreach(var rankObject in result.ranks) {
			ranks[rankObject.rank] = rankObject;
		}
		// maxCount starts at 1 so the bar scale never divides by zero when every count is empty.
		var maxCount = 1;
		// Shared across all ranks, so each statistics entry is added to at most one rank.
		var count = 0;
		var summaryIndex = 0;
		var summarys = new int[ranks.Count];
		foreach(var rankObject in ranks.Values) {
			// Entries are taken in order while the rank's score is at most label times 1000; e.g.
			// score 3000 takes labels 5 and 4, stops at 2, and the next rank resumes there. If the
			// first remaining entry fails, that rank's bucket stays 0.
			while(count < pref.statisticsLabel.Length && count < pref.statisticsValue.Length) {
				var score = pref.statisticsLabel[count];
				if(rankObject.score <= score * 1000) {
					summarys[summaryIndex] += pref.statisticsValue[count];
					maxCount = Math.Max(maxCount, summarys[summaryIndex]);
					count++;
				} else {
					break;
				}
			}
			summaryIndex++;
		}
		// Without downloaded data, fixed counts replace the tally and maxCount is set to their
		// largest value.
		if(!pref.isDownloadSuceeded) {
			summarys = new int[] {598, 10798, 23358, 35918, 16424, 13537, 2299};
			maxCount = 35918;
		}
		
		context.updateBackground("BgPlanet");
		current = (GameObject)Instantiate(context.result4Scene);
		
		NGUIUtil.setLabel("PriceLabel", "値段は [FF0000]{0}[-] です。", result.getTotalPrice());
		NGUIUtil.setLabel("RankLabel", "第{0}位「[00FFFF]{1}[-]」({2}ランク)です。", rank.number + 1, rank.name, rank.rank);
		
		// ランク分けを上から順にBarに設定
		count = 0;
		bool isMyRankMarked = false;
		// Bars are named StatisticsBar1, StatisticsBar2 and so on, in the dictionary's enumeration
		// order.
		foreach(var key in ranks.Keys) {
			var bar = GameObject.Find("StatisticsBar" + (count + 1));
			var rankObject = ranks[key];
			NGUIUtil.setChildLabel(bar, "People", "{0} 人",summarys[count]);
			NGUIUtil.setChildLabel(bar, "StatusName", "{0}万円以上({1})", rankObject.score, rankObject.rank);
			NGUIUtil.setProgress(bar.GetComponent<UISlider>(), summarys[count], maxCount);
			// Only the first bar whose score the total reaches turns red; every other bar is cyan.
			if(!isMyRankMarked && result.total >= rankObject.score) {
				isMyRankMarked = true;
				bar.GetComponentInChildren<UISlicedSprite>().color = Color.red;
			} else {
				bar.GetComponentInChildren<UISlicedSprite>().color = Color.cyan;
			}
			count++;
		}
		
		if(!pref.isDownloadSuceeded) {
			NGUIUtil.setLabel("StatisticsBottomLabel", "本統計情報は、Web版の診断君\n2012/4/25日現在のデータです");
		}
		
		var tweetButton = GameObject.Find("TweetButton");
		NGUIUtil.dispatchEvent(tweetButton, gameObject, "OnTwitterButtonClick");
		
		var facebookButton = GameObject.Find("FacebookButton");
		NGUIUtil.dispatchEvent(facebookButton, gameObject, "OnFacebookButtonClick");
		
		var backButton = GameObject.Find("BackButton");
		NGUIUtil.dispatchEvent(backButton, gameObject, "OnBackButtonClick");
		
		// Tweet
		UnityAppManager.instance.openTweet(result);
	}
	
	public void OnBackButtonClick() {
		if(isInit) {
			transit = new SceneTransit(typeof(TitleSceen));
		}
	}
	
	public void OnTorretroButtonClick() {
		if(isInit) {
			UnityAppManager.instance.openTorretro();
		}
	}
	
	public void OnTwitterButtonClick() {
		if(isInit) {
			UnityAppManager.instance.openTweet(result);
		}
	}
	
	public void OnFacebookButtonClick() {
		if(isInit) {
			UnityAppManager.instance.openFacebook(result);
		}
	}
}
