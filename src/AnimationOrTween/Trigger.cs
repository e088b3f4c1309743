using UnityEngine;

namespace AnimationOrTween
{
	/// <summary>
	/// Controls when and how the animation gets played.
	/// </summary>

	public enum Trigger
	{
		/// <summary>
		/// Trigger on any click.
		/// </summary>

		OnClick,

		/// <summary>
		/// Trigger when the mouse starts or stops hovering over the object.
		/// </summary>

		OnHover,

		/// <summary>
		/// Trigger when the object is pressed and released.
		/// </summary>

		OnPress,

		/// <summary>
		/// Play the animation in the forward direction when hovered over.
		/// </summary>

		OnHoverTrue,

		/// <summary>
		/// Play the animation when the object is no longer hovered over.
		/// </summary>

		OnHoverFalse,

		/// <summary>
		/// Play the animation when pressed.
		/// </summary>

		OnPressTrue,

		/// <summary>
		/// Play the animation when released.
		/// </summary>

		OnPressFalse,

		/// <summary>
		/// Forward when activated, reverse when deactivated.
		/// </summary>

		OnActivate,

		/// <summary>
		/// Only play in the forward direction when activated.
		/// </summary>

		OnActivateTrue,

		/// <summary>
		/// Only play in the forward direction when deactivated.
		/// </summary>

		OnActivateFalse,

		OnDoubleClick,

		OnSelect,

		OnSelectTrue,

		OnSelectFalse,
	}
}
