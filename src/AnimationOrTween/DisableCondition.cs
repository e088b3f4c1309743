using UnityEngine;

namespace AnimationOrTween
{
	/// <summary>
	/// Condition under which the tween is disabled, used by TweenPosition, TweenRotation, TweenRotation, TweenScale
	/// </summary>

	public enum DisableCondition
	{
		DisableAfterReverse = -1,
		DoNotDisable = 0,
		DisableAfterForward = 1,
	}
}
