/*
 * Enumerations for tween play direction, disable and enable conditions, and input triggers;
 * members tied to reverse use -1 and forward ones 1.
 */
namespace AnimationOrTween {
	public enum Direction {
		Reverse = -1,
		Toggle = 0,
		Forward = 1,
	}
	
	public enum DisableCondition {
		DisableAfterReverse = -1,
		DoNotDisable = 0,
		DisableAfterForward = 1,
	}
	
	public enum EnableCondition {
		DoNothing = 0,
		EnableThenPlay = 1,
	}
	
	public enum Trigger {
		OnClick,
		OnHover,
		OnPress,
		OnHoverTrue,
		OnHoverFalse,
		OnPressTrue,
		OnPressFalse,
	}
}
