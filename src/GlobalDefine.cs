/*
 * Classifies the device once: a small phone (a screen under 800 pixels on its long side, or
 * less free memory than Var.DISABLE_MEMORY: no motion blur, no Christmas man) and a good phone
 * (at least twice that memory and a system newer than Var.DISABLE_ANDROID_SDK_LEVEL: enough
 * for the heavier effects). The queries classify on first use if init has not run yet.
 */
using UnityEngine;

public class GlobalDefine
{
    static bool classified;
    static bool smallPhone;
    static bool goodPhone;

    public static void init()
    {
        if (classified)
        {
            return;
        }
        classified = true;
        int memory = Platform.GetMemoryInfo();
        smallPhone = Mathf.Max(Screen.width, Screen.height) < 800 || memory < Var.DISABLE_MEMORY;
        goodPhone = !smallPhone && memory >= Var.DISABLE_MEMORY * 2 && Platform.GetSDKLevel() > Var.DISABLE_ANDROID_SDK_LEVEL;
    }

    public static bool IsSmallPhone()
    {
        init();
        return smallPhone;
    }

    public static bool IsGoodPhone()
    {
        init();
        return goodPhone;
    }
}
