/*
 * Restarts the object's alpha and position tweens 0.2 seconds after each OnFinish call, so they
 * replay from the beginning in a loop while OnFinish is called as they end.
 */
using UnityEngine;

public class LightTweenManager : MonoBehaviour {
	private TweenAlpha alphaTweener;
	private TweenPosition positionTweener;
	

	void Awake() {
		alphaTweener = GetComponent<TweenAlpha>();
		positionTweener = GetComponent<TweenPosition>();
	}
	
	public void OnFinish() {
		Invoke("RestartTweens", 0.2f);
	}
	
	private void RestartTweens() {
		alphaTweener.ResetToBeginning();
		alphaTweener.PlayForward();
		
		positionTweener.ResetToBeginning();
		positionTweener.PlayForward();
	}
}
