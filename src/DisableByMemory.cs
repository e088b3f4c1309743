/*
 * Hides this object and its children on weak devices, running the same two checks when enabled and
 * again at start; either check alone is enough to hide it.
 */
using UnityEngine;

public class DisableByMemory : MonoBehaviour {
	void OnEnable() {
		// Both the SDK and memory limits must hold together.
		if (Platform.GetSDKLevel() <= Var.DISABLE_ANDROID_SDK_LEVEL && Platform.GetMemoryInfo() < Var.DISABLE_MEMORY) {
			gameObject.SetActiveRecursively(false);
		}
		
		if (!GlobalDefine.IsGoodPhone()) {
			gameObject.SetActiveRecursively(false);
		}
	}

	// Use this for initialization
	void Start () {
		if (Platform.GetSDKLevel() <= Var.DISABLE_ANDROID_SDK_LEVEL && Platform.GetMemoryInfo() < Var.DISABLE_MEMORY) {
			gameObject.SetActiveRecursively(false);
		}
		
		if (!GlobalDefine.IsGoodPhone()) {
			gameObject.SetActiveRecursively(false);
		}
	}
}
