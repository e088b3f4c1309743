/*
 * The daily-bonus panel of the menu: shows the day of the login streak and its reward, and
 * tells whether a bonus is due today.
 */
// Behaviour comes with issue [menu]
using UnityEngine;

public class DailyBonusManager : MonoBehaviour
{
    public void Init(int day)
    {
    }

    public int DailyBonusDaysCurrent()
    {
        return 0;
    }
}
