/*
 * Loads the level table and the achievement tasks once, and hands out a level's definition,
 * a versus challenge level, and the computer opponent's ring ranges per difficulty and shot.
 */
// Behaviour comes with issue [levels]
using UnityEngine;

public class LevelLoader
{
    public static ItemTask[] taskList;
    public static float[,] VsMin;
    public static float[,] VsMax;

    public static void LoadLevels()
    {
    }

    public static DataLevel getNewLevel(int levelSmall)
    {
        return null;
    }

    public static DataLevel GetChallengeLevel(int difficulty)
    {
        return null;
    }
}
