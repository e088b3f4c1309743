/*
 * Plain stand-in for the native phone plugin (device facts, analytics, toasts, the feature view and
 * full-screen ads). It logs what it is asked and answers as a capable device with nothing to show.
 */
using UnityEngine;

public class Platform
{
    static Platform instance;

    public static Platform Instance()
    {
        if (instance == null)
        {
            instance = new Platform();
        }
        return instance;
    }

    public void TextMessage(string text)
    {
        Debug.Log("Platform: TextMessage " + text);
    }

    /* Free memory in MB. */
    public static int GetMemoryInfo()
    {
        return 2048;
    }

    /* The Android API level. */
    public static int GetSDKLevel()
    {
        return 19;
    }

    /* The machine's clock, in seconds since 1970. */
    public static long GetServerTime()
    {
        return System.DateTimeOffset.UtcNow.ToUnixTimeSeconds();
    }

    /* Time left on the native splash screen: none. */
    public static int GetTimeLeft()
    {
        return 0;
    }

    public static void FlurryLogEvent(int eventId)
    {
        Debug.Log("Platform: FlurryLogEvent " + eventId);
    }

    public static void ShowToast(int toastId)
    {
        Debug.Log("Platform: ShowToast " + toastId);
    }

    public static void ShowFeatureView()
    {
        Debug.Log("Platform: ShowFeatureView");
    }

    public static void HideFeatureView()
    {
        Debug.Log("Platform: HideFeatureView");
    }

    public static void HideFakeLoading()
    {
        Debug.Log("Platform: HideFakeLoading");
    }

    public static void ShowFullScreenSmall()
    {
        Debug.Log("Platform: ShowFullScreenSmall");
    }

    public static void Rating()
    {
        Debug.Log("Platform: Rating");
    }

    public static void ShowOriginalDialog(int id)
    {
        Debug.Log("Platform: ShowOriginalDialog " + id);
    }
}
