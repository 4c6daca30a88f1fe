/*
 * Enumerations for animation and tween triggers: which event starts playback, which way to play,
 * whether to disable the object afterwards, and what to do when the target starts out disabled.
 */
namespace AnimationOrTween
{
	/// <summary>
	/// How the animation triggering mechanism works.
	/// </summary>

	public enum Trigger
	{
		OnClick,
		OnHover,
		OnPress,
		OnHoverTrue,
		OnHoverFalse,
		OnPressTrue,
		OnPressFalse,
		OnActivate,
		OnActivateTrue,
		OnActivateFalse,
		OnDoubleClick,
		OnSelect,
		OnSelectTrue,
		OnSelectFalse,
	}

	/// <summary>
	/// Tells the tween which direction it should play.
	/// </summary>

	public enum Direction
	{
		/// <summary>
		/// Reverse and Forward hold -1 and 1, the same numbers as DisableAfterReverse and
		/// DisableAfterForward, so a direction and a disable condition can be compared by value.
		/// </summary>
		Reverse = -1,
		/// <summary>
		/// Toggle is 0, neither forward nor reverse, matching DoNotDisable.
		/// </summary>
		Toggle = 0,
		Forward = 1,
	}

	/// <summary>
	/// What to do with the game object once the tween finishes.
	/// </summary>

	public enum DisableCondition
	{
		DisableAfterReverse = -1,
		DoNotDisable = 0,
		DisableAfterForward = 1,
	}

	/// <summary>
	/// What to do with the target if the object is initially disabled.
	/// </summary>

	public enum EnableCondition
	{
		DoNothing = 0,
		EnableThenPlay = 1,
	}
}
