/*
 * Static helpers that find NGUI widgets by object name or child type, set their text or slider
 * value, show or hide them, and point their click or change callbacks at a receiver object by
 * method name.
 */
using UnityEngine;

public static class NGUIUtil 
{
	public static void show (GameObject obj, bool isVisible)
	{
		// Besides toggling activity, every UIWidget below is enabled or disabled to match.
		obj.SetActiveRecursively (isVisible);
		foreach (UIWidget w in obj.GetComponentsInChildren<UIWidget> ()) {
			w.enabled = isVisible;
		}
	}
	
	public static UILabel setLabel (string name, string format, params object[] args)
	{
		// GameObject.Find only sees active objects and returns the first one with that name. The
		// text always goes through string.Format, so literal braces in it must be doubled even
		// when no args are given.
		UILabel ret = GameObject.Find (name).GetComponent<UILabel> ();
		ret.text = string.Format (format, args);
		return ret;
	}
	
	public static UILabel setLabel (GameObject obj, string format, params object[] args)
	{
		UILabel ret = obj.GetComponent<UILabel> ();
		ret.text = string.Format (format, args);
		return ret;
	}
	
	public static void setLabel (UILabel label, string format, params object[] args)
	{
		label.text = string.Format (format, args);
	}
	
	public static UILabel setChildLabel (GameObject parent, string format, params object[] args)
	{
		UILabel ret = parent.GetComponentInChildren<UILabel> ();
		ret.text = string.Format (format, args);
		return ret;
	}
	
	public static UILabel setChildLabel (GameObject parent, string name, string format, params object[] args)
	{
		UILabel ret = getChild<UILabel> (parent, name);
		ret.text = string.Format (format, args);
		return ret;
	}
	
	public static UISlider setProgress (string name, int current, int max)
	{
		UISlider ret = GameObject.Find (name).GetComponent<UISlider> ();
		// The cast forces float division, so step 3 of 16 gives 0.1875.
		ret.sliderValue = (float)current / max;
		return ret;
	}

	public static void setProgress (UISlider slider, int current, int max)
	{
		slider.sliderValue = (float)current / max; 
	}
	
	public static void dispatchEvent (GameObject component, GameObject target, string methodName)
	{
		UIButtonMessage bm = component.GetComponent<UIButtonMessage> ();
		bm.target = target;
		bm.functionName = methodName;
	}
	
	public static void dispatchEvent (UIPopupList component, GameObject target, string methodName)
	{
		component.eventReceiver = target;
		component.functionName = methodName;
	}
	
	public static void dispatchEvent (UICheckbox component, GameObject target, string methodName)
	{
		component.eventReceiver = target;
		component.functionName = methodName;
	}
	
	public static T getChild<T> (GameObject parent, string name) where T : MonoBehaviour
	{
		T [] arr = parent.GetComponentsInChildren<T> ();
		foreach (T one in arr) {
			// Returns the first child component of type T whose object has that name; with no
			// match, Assert.fail is called before the null return.
			if (one.name == name) {
				return one;
			}
		}
		Assert.fail (name + " not found.");
		return null;
	}
	
	public static int getSelectedIndex (UIPopupList list)
	{
		// Gives the position of the first item equal to the current selection, or -1 when no item
		// matches.
		int i = 0;
		foreach (string one in list.items) {
			if (one == list.selection) {
				return i;
			}
			i++;
		}
		return -1;
	}

}
