/*
 * Shows one sign pair and positions it from PlayerSetForzenTime. setSigns hides every entry of
 * signs and signs2, clamps signNum to the last index, activates the pair at that index, and moves
 * both objects to x = |forzenX| and z = |forzenZ|, read from PlayerSetForzenTime._instance. That
 * instance must be set, and signs2 must be at least as long as signs.
 */
using UnityEngine;

public class signMgr : MonoBehaviour {

	public int signNum = 2;
	public GameObject[] signs;
	public GameObject[] signs2;
	public static signMgr _instance;
	public float dynamicFarRight = 3.58f;
	public float dynamicFarLight = -5.35f;
	public float dynamicNearRight = 3.44f;
	public float dynamicNarLight = -5.16f;
	public float staticFarRight = 0.8f;
	public float staticFarLight = -2.55f;
	public float staticNearRight = 0.3f;
	public float staticNearLight = -2.1f;

	private int index;
	private float targetPosZ;
	// Use this for initialization
	void Start () {
		_instance = this;
	}

	public void setSigns(){
		for (int i = 0, imax = signs.Length; i < imax; ++i) {
			signs[i].SetActive(false);
			signs2[i].SetActive(false);
		}
		// An out-of-range signNum is clamped to the last index: with three signs, a signNum of 5
		// becomes 2.
		if (signNum >= signs.Length) {
			signNum = signs.Length - 1;
		}
		signs [signNum].SetActive (true);
		signs2[signNum].SetActive(true);
		// The chained assignment gives both objects the same vector, built from signs2's current x
		// and y with z set to the absolute value of forzenZ.
		signs [signNum].transform.localPosition = signs2 [signNum].transform.localPosition = new Vector3 (signs2 [signNum].transform.localPosition.x, signs2 [signNum].transform.localPosition.y, Mathf.Abs (PlayerSetForzenTime._instance.forzenZ));
		// This second pass keeps y and the new z and replaces x; a forzenX of -1.5 gives an x of
		// 1.5.
		signs [signNum].transform.localPosition = signs2 [signNum].transform.localPosition = new Vector3 (Mathf.Abs (-PlayerSetForzenTime._instance.forzenX), signs2 [signNum].transform.localPosition.y, signs2 [signNum].transform.localPosition.z);
	}

	
	// Update is called once per frame
	void Update () {
	}

}
