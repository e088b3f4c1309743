/*
 * Keeps a static TestShoot instance and returns the first active object in test_cube.
 */
using UnityEngine;

public class TestShoot : MonoBehaviour {
	private static TestShoot _instance;
	// Use this for initialization
	void Start () {
		_instance = this;
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public static TestShoot GetInstance(){
		// Start sets _instance, but a call made before Start falls back to searching the scene.
		if (_instance == null) {
			_instance = FindObjectOfType(typeof(TestShoot)) as TestShoot;
		}
		return _instance;
	}

	public GameObject[] test_cube;
	public GameObject IsTargetLive(){
		for (int i = 0; i < test_cube.Length; i++) {
			if(test_cube[i].activeSelf == true){
				return test_cube[i];
			}
		}
		// With no active entry the second element is returned, so test_cube needs at least two
		// entries.
		return test_cube [1];
	}
}
