using UnityEngine;

namespace AnimationOrTween
{
	/// <summary>
	/// Direction that the tween should play in, used by TweenPosition, TweenRotation, TweenRotation, TweenScale, TweenColor.
	/// </summary>

	public enum Direction
	{
		Reverse = -1,
		Toggle = 0,
		Forward = 1,
	}
}
