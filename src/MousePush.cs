/*
 * Two-state detector for primary button presses: isPush records a press, then returns true once on
 * the matching release. It must be polled every frame, because Unity reports button down and up
 * only in the frame they happen.
 */
using UnityEngine;

/// <summary>
/// スマートフォンでのマウス押下がどのような状態にあるかを検出するクラスです。
/// </summary>
public class MousePush
{
	private int mouse = -1;
	
	public MousePush ()
	{
	}
	
	/// <summary>
	/// スマートフォンで押下判定が行われたかを取得します。
	/// マウスが押されてから離された時にtrueになり、それ以外はfalseになります。
	/// </summary>
	/// <returns>
	/// 検出結果を示すbool型の値です。
	/// </returns>
	public bool isPush ()
	{
		bool ret = false;
		switch (this.mouse) {
		case -1:
			if (Input.GetMouseButtonDown (0)) {
				this.mouse = 1;
			}
			break;
		case 1:
			if (Input.GetMouseButtonUp (0)) {
				ret = true;
				this.mouse = -1;
			}
			break;
		default:
			break;
		}
		
		return ret;
	}
}
