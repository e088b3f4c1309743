/*
 * One stage of the stage list, as LevelScene.SelectLevelBig receives it: its 1-based number,
 * whether it is still locked and the stars won on its levels.
 */
using UnityEngine;

public class LevelBigData
{
    public int levelIndex;
    public bool locked;
    public int starCount;
}
