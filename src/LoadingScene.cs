/*
 * Waits a little over 0.1 real seconds, then flags scenes 1 and 2 as random scenes and loads the
 * scene numbered by GameHelper.NEXTSCENE asynchronously.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class LoadingScene : MonoBehaviour {
	
	private bool loaded = false;
	private float timeStart;
	
	IEnumerator Loading(int sceneId) {
		yield return new WaitForEndOfFrame();
		
		Application.LoadLevelAsync(sceneId);
		
		yield return null;
	}
	
	void OnEnable() {
		timeStart = Time.realtimeSinceStartup;
	}
	
	// Use this for initialization
	void Start () {
		loaded = false;
		
		this.timeStart = Time.realtimeSinceStartup;
	}
	
	// Update is called once per frame
	void Update () {
		// timeScale is forced to 1 on every frame. The delay is measured with
		// realtimeSinceStartup, and loaded makes the load start only once.
		Time.timeScale = 1;
		float duration = Time.realtimeSinceStartup - timeStart;
		if (duration > 0.1F && !loaded) {
			loaded = true;
            if (GameHelper.NEXTSCENE == 2 || GameHelper.NEXTSCENE == 1)
            {
                SceneManager.is_random_scene = true;
            }
            StartCoroutine(Loading(GameHelper.NEXTSCENE));
        }
	}
}
