using UnityEngine;

namespace AnimationOrTween
{
	/// <summary>
	/// The predefined playback triggers.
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
	/// Possible playback directions for the traditional Animation component.
	/// </summary>

	public enum Direction
	{
		/// <summary>
		/// Values act as signs: -1 plays backwards, 1 forwards, 0 flips the current direction.
		/// </summary>
		Reverse = -1,
		Toggle = 0,
		Forward = 1,
	}

	/// <summary>
	/// Possible states regarding the active state of the game object right before the event gets triggered.
	/// </summary>

	public enum EnableCondition
	{
		/// <summary>
		/// DoNothing is zero, the default for a new field.
		/// </summary>
		DoNothing = 0,
		EnableThenPlay = 1,
		IgnoreDisabledState = 2,
	}

	/// <summary>
	/// Possible states regarding the active state of the game object right after the activation event.
	/// </summary>

	public enum DisableCondition
	{
		/// <summary>
		/// Sign matches Direction, so a value can be compared with the direction just played.
		/// </summary>
		DisableAfterReverse = -1,
		DoNotDisable = 0,
		DisableAfterForward = 1,
	}
}
