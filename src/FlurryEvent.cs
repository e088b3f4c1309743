/*
 * Analytics event ids of the game's own; the daily-login events are EVENT_DAY_0 plus the day.
 */
using UnityEngine;

public enum FlurryEvent
{
    EVENT_DAY_0 = 0
}
