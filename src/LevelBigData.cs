/*
 * One stage of the stage list, as LevelScene.SelectLevelBig receives it.
 */
using UnityEngine;

public class LevelBigData
{
    public bool locked;
}
