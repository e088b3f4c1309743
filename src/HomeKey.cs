/*
 * Keeps one instance alive across scenes and shows an ad two seconds after every other counted
 * resume from the background. The static handAd marks that an ad was just shown, so the next
 * resume only clears it and does not count.
 */
using UnityEngine;
using System.Collections;

public class HomeKey : MonoBehaviour {
    public static HomeKey _instance;
    private bool homeAd;
    public static bool handAd;

    void Awake()
    {
        if(_instance != null)
        {
            Destroy(gameObject);
        }else
        {
            _instance = this;
            DontDestroyOnLoad(this);
        }   
    }

	void OnApplicationPause(bool pause)
    {
        if (!pause)
        {
            if (handAd)
            {
                handAd = false;
            }
            else
            {
                if (homeAd)
                {
                    homeAd = false;
                }
                else
                {
                    // homeAd alternates on counted resumes: the first one starts the delayed ad,
                    // and the next one only resets the flag.
                    homeAd = true;
                    StartCoroutine(WaitSecond());
                }
            }
        }else{
		}
    }

    private IEnumerator WaitSecond()
    {
        yield return new WaitForSeconds(2);
        RiseSdk.Instance.ShowAd("custom");
        handAd = true;
    }

	// Update is called once per frame
	void Update () {
        if (Application.platform == RuntimePlatform.Android && !Input.GetKeyDown(KeyCode.Home) && Input.GetKeyDown(KeyCode.Menu))
        {
        }
	}
}
