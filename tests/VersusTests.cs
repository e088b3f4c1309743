/*
 * The online match against the computer opponent, each job from launch through the host: stage
 * select and matching, a match of five rounds each, what the game over offers, and leaving a match.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

[Collection("in-process")]
public class VersusTests
{
    const string Panel = "LevelScene/panelVSOnlineSelect/";
    const string Over = "GameScene/panelVSOnlineGameOver";

    static string[] ToStage(int stage)
    {
        return new[] { "wait 1", "click MenuScene/buttonVS", "wait 1", "click " + Panel + "stage" + stage };
    }

    /* Shots at the crosshair with the no-wind item on every 3 s (the ones in the opponent's turn are
       not taken), with the banner and the score board looked at in between. */
    static IEnumerable<string> Shots(int count)
    {
        for (int i = 0; i < count; i++)
        {
            foreach (string c in new[] { "click GameScene/panelRight/buttonStabiliser", "touch down 640 360", "wait 0.8", "touch move 640 360", "wait 0.2", "touch up 640 360", "wait 1",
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

    /* The match from the stage choice to its game over, the score board looked at in the first turn;
       that turn is left to run late, then the player shoots, or takes no shot at all. */
    static string[] Match(bool shoot, params string[] after)
    {
        return ToStage(1).Concat(Poll("GameScene/panelVSTurnOnline", 10.5f)).Concat(new[] { "click GameScene/buttonScoreBoard", "wait 0.2",
                "show GameScene/panelScoreBoard", "click GameScene/panelScoreBoard/hide", "wait 15.8", "show GameScene/textTips" })
            .Concat(shoot ? Shots(30) : new[] { "wait 180" }).Concat(new[] { "wait 8", "show " + Over }).Concat(after).ToArray();
    }

    /* In-process: the commands' output. */
    static string Do(IEnumerable<string> commands)
    {
        return string.Concat(commands.Select(Host.Command));
    }

    /* In-process: runs frames, at most that many, until the object at path is shown. */
    static void FramesUntilShown(string path, int frames)
    {
        for (int i = 0; i < frames && !Engine.Find(path).activeInHierarchy; i++)
        {
            Engine.Frame();
        }
    }

    [Fact]
    public void AStageTakesItsFeeAndMatchesAnOpponentBackCancelsAndTooFewCoinsOpenThePurchasePanel()
    {
        // in-process, to press Back once the opponent is shown, before the game opens
        TestKit.FreshPrefs("UserCoins", "300");
        GameHelper.NEXTSCENE = 1;
        Host.Start();
        string output = Do(ToStage(3).Concat(new[] { "wait 0.5",
            "show LevelScene/panelPurchase", "show LevelScene/coinsTotal", "key Escape", "wait 0.5",
            "click " + Panel + "stage1", "wait 0.5", "show LevelScene/coinsTotal", "show " + Panel + "matching/playerMine",
            "click LevelScene/buttonBack", "wait 0.5", "show LevelScene/coinsTotal", "show " + Panel + "stage1", "click " + Panel + "stage1" }));
        FramesUntilShown(Panel + "matching/playerOppo", 300);
        output += Do(new[] { "show " + Panel + "matching/playerOppo/playerCoin", "click LevelScene/buttonBack", "wait 3",
            "show LevelScene/coinsTotal", "click " + Panel + "stage2" }
            .Concat(Poll(Panel + "matching", 8)).Concat(new[] { "wait 3", "show GameScene/uiUpperVSOnline" }));
        string[] shows = output.Split("panelPurchase\n", 2);
        Assert.Equal(2, shows.Length);
        Assert.StartsWith("coinsTotal \"300\"", shows[1].Split('\n').First(l => l.StartsWith("coinsTotal")));
        Assert.Contains("coinsTotal \"200\"\nplayerMine", output);
        Assert.Contains("playerCoin \"*100\"", output);
        Assert.Contains("coinsTotal \"300\"\nstage1\n  fee \"100\"", output);
        Assert.Contains("playerCoin \"*100\"\ncoinsTotal \"300\"\nmatching", output);
        Assert.Matches("playerOppo\n +playerHead\n +head \\[head[0-6]\\]\n +playerLevel \"Lv.[1-3]\"\n +playerName \"[A-Za-z]+[0-9]+\"\n +playerCoin \"\\*250\"", output);
        Assert.Matches("Label \" ?[1-9][0-9]*\"", output.Substring(output.IndexOf("playerOppo")));
        Assert.Contains("uiUpperVSOnline\n  BtExit", output);
        Assert.Equal(50, GameVar.GetUserCoins());
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void FiveRoundsEachEndInAWinThatPaysTheRewardAndTheExperienceAndShopOpensTheShop()
    {
        // The steadiest rifle with no wind puts every shot in the 10 ring or better, while the computer,
        // having lost three of four saved matches, aims loosely (the 10 ring one shot in eight): a win.
        // A level at 79 m, out of the rifle's range, is entered first: the match's target stays at 10 m.
        string[] farLevel = { "wait 1", "click MenuScene/buttonPlay", "wait 0.5", "click LevelScene/levelSmall/level149",
            "click LevelScene/dialogReady/Start", "wait 1", "click GameScene/panelGameBegin/panel/BtOK", "wait 1",
            "click GameScene/buttonPause", "wait 0.3", "click GameScene/panelGamePaused/panelNormal/BtMenu", "wait 1", "key Escape" };
        Run run = TestKit.Host(TestKit.Prefs("UserCoins", "100", "expTotal_", "90", "BuyBow4", "1", "BowDefault", "4",
                "item_num_no_wind", "5", "NewLevelCount", "148", "pvpTimes", "4", "pvpWinTimes", "1"),
            farLevel.Concat(Match(true, "wait 3", "show " + Over, "click " + Over + "/btShop", "wait 2",
                "show LevelScene/panelShopUI/tab0", "show LevelScene/peopleLevel")).ToArray());
        Assert.Contains("panelVSTurnOnline\n  Label \"1\"\n  turn {yourTurn}", run.Output);
        Assert.Matches("row0\n    name \"Player\"(\n    score[0-4] \"-\"){5}\n    total \"0\"\n  row1\n    name \"[A-Za-z]+[0-9]+\"(\n    score[0-4] \"-\"){5}", run.Output);
        Assert.Contains("textTips \"Hurry Up!!!\"", run.Output);
        Assert.Contains("turn {opponentTurn}", run.Output);
        Assert.Matches("row0\n    name \"Player\"(\n    score[0-4] \"1[02]\"){5}\n    total \"[0-9]+\"\n  row1\n    name \"[A-Za-z0-9]+\"(\n    score[0-4] \"[0-9]+\"){5}", run.Output);
        Assert.Contains("  win \"WIN\"", run.Output);
        Assert.Equal("200", run.Pref("UserCoins"));
        Assert.Equal("140", run.Pref("expTotal_"));
        Assert.Contains("effectCoin \"+200 Gold\"", run.Output);
        Assert.Contains("effectExpr \"+50XP\"", run.Output);
        Assert.Contains("peopleLevel \"Lv.2\"", run.Output);
        Assert.Contains("  label \"BOW\"", run.Output.Substring(run.Output.IndexOf("tab0")));
        Assert.Equal("5", run.Pref("pvpTimes"));
        Assert.Equal("2", run.Pref("pvpWinTimes"));
        Assert.DoesNotContain("Exception", run.Log);
    }

    [Fact]
    public void AMatchWithNoShotIsLostCoinsOpenThePurchasePanelAndRematchStartsANewMatch()
    {
        // in-process, to settle the computer's draw of leaving once the match is over: it stays;
        // its rifle is never the player's: its turn shows another gun, which the camera follows
        TestKit.FreshPrefs("UserCoins", "1000", "BuyBow4", "1", "BowDefault", "4");
        GameHelper.NEXTSCENE = 1;
        Host.Start();
        string[] commands = Match(false, "wait 3", "click " + Over + "/btCoin", "wait 0.5", "show GameScene/panelPurchase", "show " + Over + "/btRematch",
            "click " + Over + "/btRematch").Concat(Poll("GameScene/panelVSTurnOnline", 8)).ToArray();
        int end = System.Array.IndexOf(commands, "wait 180");
        string output = Do(commands.Take(end));
        FramesUntilShown(Over, 30 * 180);
        ItemManager.is_oppo_left = false;
        output += Do(commands.Skip(end + 1));
        Assert.Contains("  lose \"LOSE\"", output);
        Assert.Contains("panelPurchase", output);
        Assert.Contains("btRematch\n", output);
        Assert.Contains("panelVSTurnOnline\n  Label \"1\"\n  turn {yourTurn}", output.Substring(output.LastIndexOf("btRematch")));
        Assert.Equal(800, GameVar.GetUserCoins());
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void TheExitButtonWarnsCloseStaysAndOkLeavesForTheMenu()
    {
        const string warning = "GameScene/dialogWarningPvp";
        Run run = TestKit.Host(TestKit.Prefs("UserCoins", "100"), ToStage(1).Concat(new[] { "wait 11",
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
