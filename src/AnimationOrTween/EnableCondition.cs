using UnityEngine;

namespace AnimationOrTween
{
	/// <summary>
	/// Controls whether the animation (and any blended animations) get enabled, disabled, or left as they are when finished playing.
	/// </summary>

	public enum EnableCondition
	{
		DoNothing = 0,
		EnableThenPlay = 1,
	}
}
