/*
 * The online-match store: self (0) and opponent (1) with name, icon, level and bow, the arenas,
 * the last match's reward, the achievement awards collected, and whether the opponent left.
 * Levels come from the experience total: level n starts at 50 * n * (n - 1) experience.
 */
using UnityEngine;
using zenradex;

public class ItemManager
{
    public static bool is_oppo_left = false;

    static ItemManager instance;

    CCPlayer[] players = new CCPlayer[2];
    CCMap[] maps;

    public static ItemManager Instance()
    {
        if (instance == null)
        {
            instance = new ItemManager();
        }
        return instance;
    }

    /* The level reached with that much experience (1 with none). */
    public static int GetLevelFromExp(int totalExp)
    {
        int level = 1;
        while (totalExp >= ExpOfLevel(level + 1))
        {
            level++;
        }
        return level;
    }

    static int ExpOfLevel(int level)
    {
        return 50 * level * (level - 1);
    }

    public void SetSelf(CCPlayer player)
    {
        players[Var.ID_SELF] = player;
    }

    public void SetOppoInfo(CCPlayer player)
    {
        players[Var.ID_OPPO] = player;
    }

    public void ReleaseOpponentData()
    {
        players[Var.ID_OPPO] = null;
        is_oppo_left = false;
    }

    /* The arenas the server offers; none gives the five built-in ones. */
    public void SetMapList(CCMap[] maps)
    {
        if (maps == null)
        {
            int[] fees = new int[] { 100, 250, 500, 1000, 2000 };
            maps = new CCMap[fees.Length];
            for (int i = 0; i < fees.Length; i++)
            {
                maps[i] = new CCMap();
                maps[i].EntryFee = fees[i];
                maps[i].Reward = fees[i] * 2;
                maps[i].BulleyeEnabled = i < 2;
            }
        }
        this.maps = maps;
    }

    /* The arena of a contest type, 1 for the first. */
    public CCMap GetMap(int contestType)
    {
        if (maps == null)
        {
            SetMapList(null);
        }
        return maps[Mathf.Clamp(contestType - 1, 0, maps.Length - 1)];
    }

    public void EnterMatch()
    {
        // The match part comes with issue [versus].
    }

    /* Self's achievement progress, read again at a match start. */
    public void LoadSelfAchiv()
    {
        CCPlayer self = GetPlayer(Var.ID_SELF);
        self.wins = PlayerPrefs.GetInt("pvpWinTimes", 0);
        self.max_win_streak = PlayerPrefs.GetInt("MaxWinStreak", 0);
    }

    public bool IsTaskAwardCollected(int taskId)
    {
        return PlayerPrefs.GetInt("TaskAward" + taskId, 0) == 1;
    }

    /* Marks the award of a task collected, for good. */
    public void CollectTaskAward(int taskId)
    {
        PlayerPrefs.SetInt("TaskAward" + taskId, 1);
    }

    public CCPlayer GetPlayer(int who)
    {
        if (who == Var.ID_SELF && players[who] == null)
        {
            players[who] = CCPlayer.GetSelf();
        }
        return players[who];
    }

    public string GetName(int who)
    {
        return GetPlayer(who).name;
    }

    public int GetIconIndex(int who)
    {
        return GetPlayer(who).icon_index;
    }

    public int GetLevel(int who)
    {
        return GetPlayer(who).level;
    }

    /* How far the player is from its level to the next, 0 to 1. */
    public float GetLevelProgress(int who)
    {
        CCPlayer player = GetPlayer(who);
        int start = ExpOfLevel(player.level);
        return (player.exp - start) * 1f / (ExpOfLevel(player.level + 1) - start);
    }

    // The match part below (bows, the match reward) comes with issue [versus].
    public int GetBowIndex(int who)
    {
        return 0;
    }

    public void SetReward(int coins, int exp)
    {
    }

    public int GetRewardCoin()
    {
        return 0;
    }

    public int GetRewardExpr()
    {
        return 0;
    }
}
