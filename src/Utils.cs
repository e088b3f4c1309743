/*
 * Text formatting: a time in seconds as "mm:ss", and a signed value as its size with one decimal.
 */
using UnityEngine;
using System.Globalization;

public class Utils
{
    public static string FormatTimeInt(int seconds)
    {
        return string.Format("{0:00}:{1:00}", seconds / 60, seconds % 60);
    }

    public static string GetFloatString(float value)
    {
        return Mathf.Abs(value).ToString("0.0", CultureInfo.InvariantCulture);
    }
}
