/*
 * Classifies the device once: a small phone (no motion blur, no Christmas man) and a good
 * phone (enough for the heavier effects).
 */
// Behaviour comes with issue [menu]
using UnityEngine;

public class GlobalDefine
{
    public static void init()
    {
    }

    public static bool IsSmallPhone()
    {
        return false;
    }

    public static bool IsGoodPhone()
    {
        return false;
    }
}
