/*
 * One level's definition as the level table gives it: the score and star tasks, the bullets,
 * the map and target types, the wind range, the coin reward and the target's distance.
 */
using UnityEngine;

public class DataLevel
{
    public int scoreTarget;
    public int scoreTargetMax;
    public int target9Count;
    public int target10Count;
    public int bullEyeCount;
    public int missCount;
    public int arrowCount;
    public int arrowCountMax;
    public int mapType;         // 0 normal, 1 Reward (balloons), 2 Gift
    public int targetType;      // 1 moving target
    public float airSpeedMin;
    public float airSpeedMax;
    public int coinReward;
    public float distance;      // the target's distance in metres
}
