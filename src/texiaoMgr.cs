using UnityEngine;
using System;

public class texiaoMgr : MonoBehaviour {

	public  GameObject obj;
	public int ganlv;
	// Use this for initialization
	void Start () {
		if (ganlv > UnityEngine.Random.Range (1, 10)) {
			obj.SetActive (true);
		} else {
			obj.SetActive (false);
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
