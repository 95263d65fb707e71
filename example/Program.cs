using System;
using System.Collections.Generic;
using System.Threading;
using UnityEngine;

/// <summary>
/// The start: does the engine's part. Loads the main scene, starts it, turns each typed line into
/// a tap, runs one frame and prints the screen.
/// </summary>
public static class Program
{
	public static void Main (string[] args)
	{
		if (args.Length == 2 && args [0] == "statistics-server") {
			StatisticsServer.Start (int.Parse (args [1]));
			Console.WriteLine ("statistics server stand-in on port " + args [1]);
			Thread.Sleep (Timeout.Infinite);
		}
		SceneController controller = MainScene.load ();
		controller.Start ();
		print ();
		string line;
		while ((line = Console.ReadLine ()) != null) {
			string[] words = line.Trim ().Split (' ', 3);
			GameObject target = words.Length > 1 ? GameObject.Find (words [1]) : null;
			if (target == null) {
				Console.WriteLine ("(nothing found: " + line + ")");
				continue;
			}
			if (words [0] == "click") {
				target.SendMessage ("OnClick");
			} else if (words [0] == "select" && words.Length == 3) {
				target.GetComponent<UIPopupList> ().selection = words [2];
			} else {
				Console.WriteLine ("(click NAME or select NAME ITEM)");
				continue;
			}
			controller.Update ();
			print ();
		}
	}

	/// <summary>
	/// The background, then each active widget in scene order.
	/// </summary>
	private static void print ()
	{
		Console.WriteLine ("==========");
		foreach (Component c in UnityEngine.Object.FindObjectsOfType (typeof(MonoBehaviour))) {
			string name = path (c.gameObject);
			if (c is UIFilledSprite) {
				Console.WriteLine ("背景: " + ((UIFilledSprite)c).spriteName);
			} else if (c is UILabel && ((UILabel)c).enabled) {
				Console.WriteLine ("label " + name + ": " + ((UILabel)c).text.Replace ("\n", "\n    "));
			} else if (c is UISlider) {
				Console.WriteLine ("slider " + name + ": " + ((UISlider)c).sliderValue.ToString ("0.00"));
			} else if (c is UISlicedSprite) {
				Console.WriteLine ("sprite " + name + ": " + ((UISlicedSprite)c).color);
			} else if (c is UICheckbox) {
				Console.WriteLine ("checkbox " + name + ": " + (((UICheckbox)c).isChecked ? "[x]" : "[ ]"));
			} else if (c is UIPopupList) {
				UIPopupList p = (UIPopupList)c;
				Console.WriteLine ("popup " + name + ": " + p.selection + "  (" + string.Join (" | ", p.items) + ")");
			} else if (c is UIButtonMessage) {
				Console.WriteLine ("button " + name);
			}
		}
	}

	/// <summary>
	/// The object's path below its root, as GameObject.Find takes it.
	/// </summary>
	private static string path (GameObject obj)
	{
		List<string> names = new List<string> ();
		for (Transform t = obj.transform; t.parent != null; t = t.parent) {
			names.Insert (0, t.gameObject.name);
		}
		return names.Count == 0 ? obj.name : string.Join ("/", names);
	}
}
