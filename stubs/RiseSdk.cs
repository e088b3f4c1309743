/*
 * Plain stand-in for the ads SDK (banner, interstitial, rewarded ad, rating, exit). It logs each
 * call; nothing is shown, a rewarded ad is never completed, and OnExit quits the application.
 */
using UnityEngine;

public class RiseSdk
{
    static RiseSdk instance;

    public static RiseSdk Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new RiseSdk();
            }
            return instance;
        }
    }

    void Record(string call)
    {
        Debug.Log("RiseSdk: " + call);
    }

    public void Init()
    {
        Record("Init");
    }

    public void ShowBanner(int pos)
    {
        Record("ShowBanner " + pos);
    }

    public void CloseBanner()
    {
        Record("CloseBanner");
    }

    public void ShowAd(string tag)
    {
        Record("ShowAd " + tag);
    }

    /* The ad is never completed, so no reward is given. */
    public void ShowRewardAd(int id)
    {
        Record("ShowRewardAd " + id);
    }

    public void Rate()
    {
        Record("Rate");
    }

    public void OnExit()
    {
        Record("OnExit");
        Application.Quit();
    }
}
