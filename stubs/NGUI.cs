// Stand-in for the NGUI widgets that the game uses: each holds the state the game sets and sends
// the messages that NGUI sends, nothing is drawn.
using System.Collections.Generic;
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public Color color = new Color (1f, 1f, 1f);
}

public class UILabel : UIWidget
{
	public string text = "";
}

public class UISlicedSprite : UIWidget
{
}

public class UIFilledSprite : UIWidget
{
	public string spriteName;
}

public class UISlider : MonoBehaviour
{
	public float sliderValue;
}

public class UIButtonMessage : MonoBehaviour
{
	public GameObject target;

	public string functionName;

	/// <summary>
	/// A tap: sends functionName to target.
	/// </summary>
	public void OnClick ()
	{
		target.SendMessage (functionName);
	}
}

public class UICheckbox : MonoBehaviour
{
	public GameObject eventReceiver;

	public string functionName;

	private bool mChecked;

	/// <summary>
	/// Every change is sent as functionName to eventReceiver.
	/// </summary>
	public bool isChecked {
		get { return mChecked; }
		set {
			if (mChecked != value) {
				mChecked = value;
				eventReceiver.SendMessage (functionName);
			}
		}
	}

	public void OnClick ()
	{
		isChecked = !isChecked;
	}
}

public class UIPopupList : MonoBehaviour
{
	public GameObject eventReceiver;

	public string functionName;

	public List<string> items = new List<string> ();

	private string mSelection;

	/// <summary>
	/// Every change is sent as functionName to eventReceiver.
	/// </summary>
	public string selection {
		get { return mSelection; }
		set {
			if (mSelection != value) {
				mSelection = value;
				eventReceiver.SendMessage (functionName);
			}
		}
	}
}
