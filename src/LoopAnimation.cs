/*
 * Plays a start clip, then cross-fades to a loop clip once the start clip stops. The names are
 * static, so the latest SetAnimationNames call sets them for every instance.
 */
using UnityEngine;

public class LoopAnimation : MonoBehaviour {
	private static string animationStart = null;
	private static string animationName = null;

	public void SetAnimationNames(string animationStart, string animationLoop) {
		LoopAnimation.animationStart = animationStart;
		LoopAnimation.animationName = animationLoop;
		animation.Play(animationStart);
	}
	
	// Update is called once per frame
	void Update () {
		// Nothing happens until SetAnimationNames runs; after that, CrossFade is called on every
		// frame in which the start clip is not playing.
		if (animationStart != null && !animation.IsPlaying(animationStart)) {
			animation.CrossFade(animationName);
		}
	}
}
