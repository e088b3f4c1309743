/*
 * The online-match store: self (0) and opponent (1) with name, icon, level and bow, the arenas,
 * the last match's reward, the achievement awards collected, and whether the opponent left.
 * Levels come from the experience total: level n starts at 50 * n * (n - 1) experience.
 * No server stands behind it: EnterMatch holds the entry fee and, after a short wait, matches the
 * player with a computer opponent (or the same one again for a rematch) and hands the answer on
 * as the server's would come; releasing the opponent before the match begins (while still waiting,
 * or with the opponent shown on the level screen) gives the fee back.
 */
using UnityEngine;
using zenradex;

public class ItemManager
{
    public static bool is_oppo_left = false;

    static readonly string[] opponentNames = new string[] { "Hawk", "Ranger", "Viper", "Falcon", "Shadow", "Wolf", "Ghost", "Eagle" };

    static ItemManager instance;

    int rewardCoin;
    int rewardExp;
    int feeHeld;
    int matchSearch;
    bool searching;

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
        if (searching || LevelScene.Instance() != null)
        {
            searching = false;
            GameVar.SaveCoins(feeHeld);
        }
        players[Var.ID_OPPO] = null;
        CCPlayer.SetOpponent(null);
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

    /* Asks for a match at the arena GameVar.SetMatchResponse set up: the entry fee is held now. */
    public void EnterMatch()
    {
        MonoBehaviour scene = LevelScene.Instance();
        if (scene == null)
        {
            scene = GameController.Instance();
        }
        feeHeld = GameVar.EntryFee;
        GameVar.SaveCoins(-feeHeld);
        SetReward(0, 0);
        searching = true;
        matchSearch++;
        scene.StartCoroutine(FindOpponent(matchSearch, Random.Range(1.5f, 3.5f)));
    }

    System.Collections.IEnumerator FindOpponent(int search, float wait)
    {
        yield return new WaitForSeconds(wait);
        if (!searching || search != matchSearch)
        {
            yield break;
        }
        searching = false;
        if (CCPlayer.GetOpponent() == null || is_oppo_left)
        {
            CCPlayer.SetOpponent(NewOpponent(GetPlayer(Var.ID_SELF).level));
        }
        is_oppo_left = false;
        GameVar.SetMatchResponse(new CCMatchResponse());
        if (LevelScene.Instance() != null)
        {
            LevelScene.Instance().OnMatchResultReceived();
        }
        else
        {
            GameHelper.GotoGameScene(GameMode.VsOnline);
        }
    }

    /* A computer opponent a few levels around the player's, with a bow its level could have bought. */
    static CCPlayer NewOpponent(int selfLevel)
    {
        CCPlayer opponent = new CCPlayer();
        opponent.level = Mathf.Max(1, selfLevel + Random.Range(-2, 3));
        opponent.name = opponentNames[Random.Range(0, opponentNames.Length)] + Random.Range(10, 100);
        opponent.icon_index = Random.Range(0, Var.MAX_ICON_COUNT);
        opponent.bow_index = Random.Range(0, Mathf.Min(opponent.level / 10 + 2, 5));
        return opponent;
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

    /* Self plays the bow equipped; the opponent the one it came with. */
    public int GetBowIndex(int who)
    {
        if (who == Var.ID_SELF)
        {
            return GameVar.GetBowEquipIndex();
        }
        return GetPlayer(who).bow_index;
    }

    /* The last match's reward; a new match starts with none. */
    public void SetReward(int coins, int exp)
    {
        rewardCoin = coins;
        rewardExp = exp;
    }

    public int GetRewardCoin()
    {
        return rewardCoin;
    }

    public int GetRewardExpr()
    {
        return rewardExp;
    }
}
