/*
 * Loads the level table and the achievement tasks once, and hands out a level's definition,
 * a versus challenge level, and the computer opponent's ring ranges per difficulty and shot.
 * The table is the text file Resources/levels: one row a line, its first word saying what the
 * row holds (level, challenge, vsmin, vsmax, task).
 */
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

public class LevelLoader
{
    public static ItemTask[] taskList;
    public static float[,] VsMin;
    public static float[,] VsMax;

    static List<float[]> levels;
    static List<float[]> challenges;

    public static void LoadLevels()
    {
        if (levels != null)
        {
            return;
        }
        List<float[]> levelRows = new List<float[]>();
        List<float[]> challengeRows = new List<float[]>();
        List<float[]> minRows = new List<float[]>();
        List<float[]> maxRows = new List<float[]>();
        List<ItemTask> tasks = new List<ItemTask>();
        TextAsset table = Resources.Load("levels") as TextAsset;
        foreach (string raw in table.text.Split('\n'))
        {
            string line = raw.Trim();
            if (line.Length == 0 || line.StartsWith("#"))
            {
                continue;
            }
            string[] words = line.Split(new char[] { ' ', '\t' }, System.StringSplitOptions.RemoveEmptyEntries);
            float[] values = new float[words.Length - 1];
            for (int i = 1; i < words.Length; i++)
            {
                values[i - 1] = float.Parse(words[i], CultureInfo.InvariantCulture);
            }
            switch (words[0])
            {
                case "level":
                    levelRows.Add(values);
                    break;
                case "challenge":
                    challengeRows.Add(values);
                    break;
                case "vsmin":
                    minRows.Add(values);
                    break;
                case "vsmax":
                    maxRows.Add(values);
                    break;
                case "task":
                    ItemTask task = new ItemTask();
                    task.id = (int)values[0];
                    task.id_big = (int)values[1];
                    task.count = (int)values[2];
                    tasks.Add(task);
                    break;
            }
        }
        VsMin = ToArray(minRows);
        VsMax = ToArray(maxRows);
        taskList = tasks.ToArray();
        challenges = challengeRows;
        levels = levelRows;
    }

    /* Level levelSmall (0-based, kept inside the table); a new copy, so the game may change it. */
    public static DataLevel getNewLevel(int levelSmall)
    {
        LoadLevels();
        return MakeLevel(levels[Mathf.Clamp(levelSmall, 0, levels.Count - 1)]);
    }

    /* The versus level of that difficulty (0 to 4). */
    public static DataLevel GetChallengeLevel(int difficulty)
    {
        LoadLevels();
        return MakeLevel(challenges[Mathf.Clamp(difficulty, 0, challenges.Count - 1)]);
    }

    /* Columns: mapType distance bullets shots score max r9 r10 bull's-eye miss coins moving. */
    static DataLevel MakeLevel(float[] row)
    {
        DataLevel level = new DataLevel();
        level.mapType = (int)row[0];
        level.distance = row[1];
        level.arrowCount = (int)row[2];
        level.arrowCountMax = (int)row[3];
        level.scoreTarget = (int)row[4];
        level.scoreTargetMax = (int)row[5];
        level.target9Count = (int)row[6];
        level.target10Count = (int)row[7];
        level.bullEyeCount = (int)row[8];
        level.missCount = (int)row[9];
        level.coinReward = (int)row[10];
        level.targetType = (int)row[11];
        return level;
    }

    static float[,] ToArray(List<float[]> rows)
    {
        float[,] array = new float[rows.Count, rows.Count > 0 ? rows[0].Length : 0];
        for (int i = 0; i < rows.Count; i++)
        {
            for (int j = 0; j < rows[i].Length; j++)
            {
                array[i, j] = rows[i][j];
            }
        }
        return array;
    }
}
