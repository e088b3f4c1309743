/*
 * The online-match store: self (0) and opponent (1) with name, icon, level and bow, the arenas,
 * the last match's reward, the achievement awards collected, and whether the opponent left.
 */
// Behaviour comes with issue [versus]
using UnityEngine;
using zenradex;

public class ItemManager
{
    public static bool is_oppo_left = false;

    public static ItemManager Instance()
    {
        return null;
    }

    public static int GetLevelFromExp(int totalExp)
    {
        return 0;
    }

    public void SetSelf(CCPlayer player)
    {
    }

    public void SetOppoInfo(CCPlayer player)
    {
    }

    public void ReleaseOpponentData()
    {
    }

    public void SetMapList(CCMap[] maps)
    {
    }

    public CCMap GetMap(int contestType)
    {
        return null;
    }

    public void EnterMatch()
    {
    }

    public void LoadSelfAchiv()
    {
    }

    public bool IsTaskAwardCollected(int taskId)
    {
        return false;
    }

    public CCPlayer GetPlayer(int who)
    {
        return null;
    }

    public string GetName(int who)
    {
        return null;
    }

    public int GetIconIndex(int who)
    {
        return 0;
    }

    public int GetLevel(int who)
    {
        return 0;
    }

    public float GetLevelProgress(int who)
    {
        return 0;
    }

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
