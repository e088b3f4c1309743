/*
 * The online match against the computer opponent, each job from launch through the host: stage
 * select and matching, a match of five rounds each, what the game over offers, and leaving a match.
 */
using System.Collections.Generic;
using System.Linq;
using Xunit;

public class VersusTests
{
    const string Panel = "LevelScene/panelVSOnlineSelect/";
    const string Over = "GameScene/panelVSOnlineGameOver";

    static string[] ToStage(int stage)
    {
        return new[] { "wait 1", "click MenuScene/buttonVS", "wait 1", "click " + Panel + "stage" + stage };
    }

    /* Shots at the crosshair every 3 s (the ones in the opponent's turn are not taken), with the
       banner and the score board looked at in between. */
    static IEnumerable<string> Shots(int count)
    {
        for (int i = 0; i < count; i++)
        {
            foreach (string c in new[] { "touch down 640 360", "wait 0.8", "touch move 640 360", "wait 0.2", "touch up 640 360", "wait 1",
                "show GameScene/panelVSTurnOnline", "show GameScene/panelScoreBoard", "wait 1", "show GameScene/panelScoreBoard" })
            {
                yield return c;
            }
        }
    }

    /* Looks at path every half second for that long. */
    static IEnumerable<string> Poll(string path, float seconds)
    {
        return Enumerable.Repeat(new[] { "wait 0.5", "show " + path }, (int)(seconds * 2)).SelectMany(c => c);
    }

    /* The match from the stage choice to its game over, with the first turn left to run late. */
    static string[] Match(params string[] after)
    {
        return ToStage(1).Concat(Poll("GameScene/panelVSTurnOnline", 9)).Concat(new[] { "wait 16.5", "show GameScene/textTips" })
            .Concat(Shots(30)).Concat(new[] { "wait 8", "show " + Over }).Concat(after).ToArray();
    }

    [Fact]
    public void AStageTakesItsFeeAndMatchesAnOpponentBackCancelsAndTooFewCoinsOpenThePurchasePanel()
    {
        Run run = TestKit.Host(TestKit.Prefs("UserCoins", "300"), ToStage(3).Concat(new[] { "wait 0.5",
            "show LevelScene/panelPurchase", "show LevelScene/coinsTotal", "key Escape", "wait 0.5",
            "click " + Panel + "stage1", "wait 0.5", "show LevelScene/coinsTotal", "show " + Panel + "matching/playerMine",
            "click LevelScene/buttonBack", "wait 0.5", "show LevelScene/coinsTotal", "show " + Panel + "stage1",
            "click " + Panel + "stage2" }).Concat(Poll(Panel + "matching", 8)).Concat(new[] { "wait 3", "show GameScene/uiUpperVSOnline" }).ToArray());
        string[] shows = run.Output.Split("panelPurchase\n", 2);
        Assert.Equal(2, shows.Length);
        Assert.StartsWith("coinsTotal \"300\"", shows[1].Split('\n').First(l => l.StartsWith("coinsTotal")));
        Assert.Contains("coinsTotal \"200\"\nplayerMine", run.Output);
        Assert.Contains("playerCoin \"*100\"", run.Output);
        Assert.Contains("coinsTotal \"300\"\nstage1\n  fee \"100\"", run.Output);
        Assert.Matches("playerOppo\n +playerHead\n +head \\[head[0-6]\\]\n +playerLevel \"Lv.[1-3]\"\n +playerName \"[A-Za-z]+[0-9]+\"\n +playerCoin \"\\*250\"", run.Output);
        Assert.Matches("Label \" ?[1-9][0-9]*\"", run.Output.Substring(run.Output.IndexOf("playerOppo")));
        Assert.Contains("uiUpperVSOnline\n  BtExit", run.Output);
        Assert.Equal("50", run.Pref("UserCoins"));
        Assert.DoesNotContain("Exception", run.Log);
    }

    [Fact]
    public void FiveRoundsEachEndInWinOrLoseAWinPaysTheRewardAndTheExperienceAndShopOpensTheShop()
    {
        Run run = TestKit.Host(TestKit.Prefs("UserCoins", "100", "expTotal_", "90"), Match("wait 3", "show " + Over,
            "click " + Over + "/btShop", "wait 2", "show LevelScene/panelShopUI/tab0", "show LevelScene/peopleLevel"));
        Assert.Contains("panelVSTurnOnline\n  Label \"1\"\n  turn {yourTurn}", run.Output);
        Assert.Contains("textTips \"Hurry Up!!!\"", run.Output);
        Assert.Contains("turn {opponentTurn}", run.Output);
        Assert.Matches("row0\n    name \"Player\"(\n    score[0-4] \"[0-9]+\"){5}\n    total \"[0-9]+\"\n  row1\n    name \"[A-Za-z0-9]+\"(\n    score[0-4] \"[0-9]+\"){5}", run.Output);
        bool win = run.Output.Contains("  win \"WIN\"");
        Assert.True(win || run.Output.Contains("  lose \"LOSE\""));
        Assert.Equal(win ? "200" : "0", run.Pref("UserCoins"));
        Assert.Equal(win ? "140" : "90", run.Pref("expTotal_"));
        Assert.Equal(win, run.Output.Contains("effectCoin \"+200 Gold\"") && run.Output.Contains("effectExpr \"+50XP\""));
        Assert.Contains(win ? "peopleLevel \"Lv.2\"" : "peopleLevel \"Lv.1\"", run.Output);
        Assert.Contains("  label \"BOW\"", run.Output.Substring(run.Output.IndexOf("tab0")));
        Assert.Equal("1", run.Pref("pvpTimes"));
        Assert.DoesNotContain("Exception", run.Log);
    }

    [Fact]
    public void AfterTheMatchCoinsOpenThePurchasePanelAndRematchStartsANewMatchUnlessTheOpponentLeft()
    {
        Run run = TestKit.Host(TestKit.Prefs("UserCoins", "1000"), Match(new[] { "wait 3", "click " + Over + "/btCoin", "wait 0.5",
            "show GameScene/panelPurchase", "show " + Over + "/btRematch", "click " + Over + "/btRematch" }
            .Concat(Poll("GameScene/panelVSTurnOnline", 8)).Concat(new[] { "click " + Over + "/btBack", "wait 2", "show MenuScene/buttonVS" }).ToArray()));
        Assert.Contains("panelPurchase", run.Output);
        bool left = run.Output.Contains("btRematch (disabled)");
        string coins = run.Pref("UserCoins");
        if (left)
        {
            Assert.True(coins == "900" || coins == "1100");
            Assert.Contains("buttonVS", run.Output);
        }
        else
        {
            Assert.True(coins == "800" || coins == "1000");
            Assert.Contains("panelVSTurnOnline\n  Label \"1\"\n  turn {yourTurn}", run.Output.Substring(run.Output.LastIndexOf("btRematch")));
        }
        Assert.DoesNotContain("Exception", run.Log);
    }

    [Fact]
    public void TheExitButtonWarnsCloseStaysAndOkLeavesForTheMenu()
    {
        const string warning = "GameScene/dialogWarningPvp";
        Run run = TestKit.Host(TestKit.Prefs("UserCoins", "100"), ToStage(1).Concat(new[] { "wait 10",
            "click GameScene/uiUpperVSOnline/BtExit", "wait 0.3", "show " + warning, "click " + warning + "/panel/BtClose", "wait 0.3",
            "show " + warning, "show GameScene/uiUpperVSOnline", "click GameScene/uiUpperVSOnline/BtExit", "wait 0.3",
            "click " + warning + "/panel/BtOK", "wait 2", "show MenuScene/buttonVS" }).ToArray());
        Assert.Contains("dialogWarningPvp\n  panel\n    content \"Leave the match? The entry fee is lost.\"", run.Output);
        Assert.Contains("  BtClose\nuiUpperVSOnline", run.Output);
        Assert.Contains("buttonVS", run.Output.Split("uiUpperVSOnline")[1]);
        Assert.Equal("0", run.Pref("UserCoins"));
        Assert.DoesNotContain("Exception", run.Log);
    }
}
