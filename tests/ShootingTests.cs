/*
 * Scene 3, shooting a level: each job from launch (menu, Play, a level; or Help) through the
 * host's commands, checking what the player sees and what was saved.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Checks one level's play from launch: scoring, game over and its buttons, pause, buying a bullet,
/// items, wind, range, saved best scores, the computer opponent, the tutorial and the rate dialog.
/// Most tests join small command builders (ToLevel, Shot, Shots, Show) into one script that Play
/// runs in a fresh host process, then assert on the printed tree and the saved prefs file. The
/// other tests drive Host in-process through StartLevel and Release so they can read PlayerAiming
/// and GameVar directly; statics survive between them there. Sharing the xUnit collection
/// "in-process" keeps these tests from running in parallel.
/// </summary>
[Collection("in-process")]
public class ShootingTests
{
    /// <summary>
    /// Prefix for game-scene paths; Show adds it, and clicks add it by hand, while menu and
    /// level-scene paths are written out in full.
    /// </summary>
    const string G = "GameScene/";

    /* Saved progress with today's bonus taken, the tutorial done, the notices seen, plus keys. */
    static string[] Progress(params string[] keys)
    {
        // BonusTime is now in Unix seconds, written as text.
        string today = DateTimeOffset.UtcNow.ToUnixTimeSeconds().ToString();
        // Arguments alternate key and value after the defaults; TestKit.Prefs drops an odd
        // trailing key, because its loop needs i + 1 < Length.
        return new[] { "BonusCount", "0", "BonusTime", today, "tutorialOperate2", "1", "notice0", "1", "notice1", "1",
            "tutorialBuy0", "1", "tutorialBuy1", "1" }.Concat(keys).ToArray();
    }

    /* Launch, Play, level number (1-based) and its ready dialog's Start. */
    static string[] ToLevel(int level)
    {
        // The level number is appended to the button name, so ToLevel(11) clicks
        // "LevelScene/levelSmall/level11".
        return new[] { "wait 0.5", "click MenuScene/buttonPlay", "wait 0.5", "click LevelScene/levelSmall/level" + level,
            "click LevelScene/dialogReady/Start", "wait 1" };
    }

    /* Press, hold while the rifle is raised, drag by (dx, dy) pixels, release; then the flight and the camera back. */
    static string[] Shot(int dx, int dy)
    {
        // Offsets are from the press point at 640,360, so Shot(0, 300) moves to and releases at
        // "640 660"; the 0.8 s hold comes before the move.
        return new[] { "touch down 640 360", "wait 0.8", "touch move " + (640 + dx) + " " + (360 + dy), "wait 0.2",
            "touch up " + (640 + dx) + " " + (360 + dy), "wait 8" };
    }

    static string[] Shots(int count, int dx, int dy)
    {
        // Each shot is six commands, so Shots(5, 0, 1000) gives 30 commands; a count of 0 gives
        // none.
        return Enumerable.Range(0, count).SelectMany(i => Shot(dx, dy)).ToArray();
    }

    static Run Play(string[] prefs, params string[][] steps)
    {
        // The step arrays are flattened in order into one stdin script; TestKit.Host appends
        // "quit" and starts a new process each time, so every Play begins with fresh statics.
        Run run = TestKit.Host(TestKit.Prefs(prefs), steps.SelectMany(s => s).ToArray());
        // Any exception text on the host's standard error fails the test before the caller's own
        // asserts run.
        Assert.DoesNotContain("Exception", run.Log);
        return run;
    }

    static string[] Show(params string[] paths)
    {
        // Only game-scene objects can be shown this way; other scenes need a literal "show"
        // command.
        return paths.Select(p => "show " + G + p).ToArray();
    }

    /* The number in the first shown label that reads "name "N"". */
    static List<int> Numbers(string output, string name)
    {
        // Lines are trimmed because child labels are indented, and every matching line is taken in
        // output order. `  textScoreCurrent "12"` loses the name, the space and the quote, leaving
        // `12"`; TrimEnd gives 12. A non-numeric value makes int.Parse throw.
        return output.Split('\n').Where(l => l.Trim().StartsWith(name + " \""))
            .Select(l => int.Parse(l.Trim().Substring(name.Length + 2).TrimEnd('"'))).ToList();
    }

    [Fact]
    public void PlayingALevelScoresEachShotFromTheAimAndEndsInAWin()
    {
        // the steadiest rifle: a shot with no drag at the 10 m target lands in the 10 ring
        Run run = Play(Progress("BuyBow4", "1", "BowDefault", "4", "UserCoins", "100"), ToLevel(1),
            Show("panelGameBegin/panel"), new[] { "click " + G + "panelGameBegin/panel/BtOK", "wait 1" },
            Shot(0, 0), Show("textScoreCurrent", "textArrowCount", "arrowMaxText", "textEffectArrowCountTwo"),
            Shot(0, 300), Show("textScoreCurrent"),
            Shot(0, 0), Show("panelShowStarEffect"), Shots(2, 0, 0), new[] { "wait 5" }, Show("panelGameOver/panel", "panelShowStarEffect"));

        Assert.Contains("TextLevel \"1\"", run.Output);
        Assert.Contains("task0 \"REQUIRE SCORE\"", run.Output);
        Assert.Contains("task1 \"MORE THAN 9 RINGS\"", run.Output);
        // Index 0 is the label after the first shot, index 1 the label after the shot dragged 300
        // px down; their gap must stay under 9.
        List<int> scores = Numbers(run.Output, "textScoreCurrent");
        Assert.True(scores[0] >= 10, run.Output);
        Assert.True(scores[1] - scores[0] < 9, run.Output);
        Assert.Equal(4, Numbers(run.Output, "arrowMaxText")[0]);
        Assert.True(Numbers(run.Output, "textArrowCount")[0] >= 5);
        Assert.Contains("textEffectArrowCountTwo \"ADD ", run.Output);
        // the score and the second 9 ring are met on the third shot: each pops in turn, then the banner hides
        Assert.Contains("xx \"MORE THAN 9 RINGS\"", run.Output);
        Assert.Equal(1, run.Output.Split('\n').Count(l => l == "panelShowStarEffect"));

        Assert.Contains("win", run.Output);
        Assert.Contains("star2 [star1]", run.Output);
        // The last "score" label is the final one; level 1's best score is saved under Score0.
        int final = Numbers(run.Output, "score").Last();
        Assert.Equal(final.ToString(), run.Pref("Score0"));
        Assert.Equal("1", run.Pref("NewLevelCount"));
        // Starting from 100 coins, this requires a reward of at least 50.
        Assert.True(int.Parse(run.Pref("UserCoins")) >= 150);
    }

    [Fact]
    public void GameOverLoseRetriesThenAWinGoesNextAndALossGoesToTheMenu()
    {
        // Script order: five misses and Retry on level 1, five hits and Next, the gift in level
        // 2's ready dialog, five hits and Next, Escape, then five misses on level 3 and Menu.
        Run run = Play(Progress("BuyBow4", "1", "BowDefault", "4"), ToLevel(1),
            new[] { "click " + G + "panelGameBegin/panel/BtOK", "wait 1" },
            Shots(5, 0, 1000), Show("panelGameOver/panel/lose/TextScore"),
            new[] { "click " + G + "panelGameOver/panel/lose/BtRetry", "wait 1" },
            Show("panelGameBegin/panel/TextLevel", "textScoreCurrent", "arrowMaxText"),
            new[] { "click " + G + "panelGameBegin/panel/BtOK", "wait 1" },
            Shots(5, 0, 0), new[] { "wait 5", "click " + G + "panelGameOver/panel/win/BtNext", "wait 1" },
            Show("DialogReady"), new[] { "click " + G + "DialogReady/Gift", "wait 0.5" }, Show("DialogReady/ReadyArrow", "DialogReady/property"),
            new[] { "click " + G + "DialogReady/Start", "wait 0.5" },
            Show("panelGameBegin/panel/TextLevel"), new[] { "click " + G + "panelGameBegin/panel/BtOK", "wait 1" },
            Shots(5, 0, 0), new[] { "wait 5", "click " + G + "panelGameOver/panel/win/BtNext", "wait 1", "key Escape", "wait 0.5" },
            Show("DialogReady", "panelGamePaused", "panelGameBegin/panel/TextLevel"), new[] { "click " + G + "panelGameBegin/panel/BtOK", "wait 1" },
            Shots(5, 0, 1000), new[] { "click " + G + "panelGameOver/panel/lose/BtMenu", "wait 1", "show LevelScene/levelSmall/level3/level" });

        Assert.Contains("TextScore \"+ 2\"", run.Output);
        Assert.Contains("TextLevel \"1\"", run.Output);
        Assert.Contains("arrowMaxText \"5\"", run.Output);
        Assert.Contains("DialogReady", run.Output);
        // A line reading exactly "ReadyArrow" occurs once, and the regex below requires one bullet
        // clone under it, then the property text; "\r" is removed so the pattern holds with
        // Windows line endings.
        Assert.Equal(1, run.Output.Split('\n').Count(l => l == "ReadyArrow"));
        Assert.Matches("ReadyArrow\n  bullet[1-9]\\(Clone\\)\nproperty\n  text \"[0-9.]+\"", run.Output.Replace("\r", ""));
        Assert.Contains("TextLevel \"2\"", run.Output);
        // Escape in the next level's ready dialog closes it as its Close does: the level's tasks are shown, not the pause
        Assert.Equal(1, run.Output.Split('\n').Count(l => l == "DialogReady"));
        Assert.DoesNotContain("panelGamePaused", run.Output);
        Assert.Contains("TextLevel \"3\"", run.Output);
        Assert.Contains("level \"3\"", run.Output);
        // Two wins, on levels 1 and 2, leave the count at 2.
        Assert.Equal("2", run.Pref("NewLevelCount"));
    }

    [Fact]
    public void PauseShowsTheTasksAndResumesRetriesOrLeaves()
    {
        // Shared prefix for the pause panel's buttons.
        string paused = "panelGamePaused/panelNormal/";
        Run run = Play(Progress(), ToLevel(1), new[] { "click " + G + "panelGameBegin/panel/BtOK", "wait 1",
                "click " + G + "buttonPause", "wait 0.3" },
            Show(paused + "tasks"), new[] { "click " + G + paused + "btMusic", "click " + G + paused + "btSound" },
            Show(paused + "btMusic", paused + "btSound"), new[] { "click " + G + paused + "BtResume", "wait 0.5" },
            Show("panelGamePaused"), new[] { "key Escape", "wait 0.3" }, Show(paused + "BtResume"),
            new[] { "key Escape", "wait 0.5" }, Shot(0, 0),
            new[] { "key Escape", "wait 0.3", "click " + G + paused + "BtRetry", "wait 1" }, Show("textScoreCurrent", "panelGameBegin/panel/TextLevel"),
            new[] { "click " + G + "panelGameBegin/panel/BtOK", "wait 1", "click " + G + "buttonPause", "wait 0.3",
                "click " + G + paused + "BtMenu", "wait 1", "show LevelScene/levelSmall/level1/level" });

        Assert.Contains("task0 \"REQUIRE SCORE\"", run.Output);
        Assert.Contains("task1 \"MORE THAN 9 RINGS\"", run.Output);
        Assert.Contains("btMusic [btmusicx]", run.Output);
        Assert.Contains("btSound [btsoundx]", run.Output);
        // BtResume is shown only after the first Escape, so the panelGamePaused Show that follows
        // Resume does not list it.
        Assert.Equal(1, run.Output.Split('\n').Count(l => l.Trim() == "BtResume"));
        // After Retry the score reads 0, although a shot was fired just before.
        Assert.Contains("textScoreCurrent \"0\"", run.Output);
        Assert.Contains("level \"1\"", run.Output);
        // Each toggle was clicked once, leaving both saved as "0".
        Assert.Equal("0", run.Pref("SoundOn"));
        Assert.Equal("0", run.Pref("MusicOn"));
    }

    [Fact]
    public void OutOfBulletsBelowTheTargetOffersABulletForCoins()
    {
        // level 11: 5 bullets for 8 shots, 42 to pass; every shot missed
        string[] missAll = Shots(5, 0, 1000);
        // With 1500 coins, the single bullet costs 1000, leaving 500; once that bullet misses too,
        // the level is lost and no second offer appears.
        Run rich = Play(Progress("NewLevelCount", "10", "UserCoins", "1500"), ToLevel(11),
            new[] { "click " + G + "panelGameBegin/panel/BtOK", "wait 1" }, missAll, Show("panelBuyCoins/panel/bar"),
            new[] { "click " + G + "panelBuyCoins/panel/BtOK", "wait 1" }, Show("textArrowCount", "panelBuyCoins"),
            new[] { "wait 5" }, Shot(0, 1000), Show("panelBuyCoins", "panelGameOver/panel/lose"));
        Assert.Contains("Do you want to buy 1 more bullets with 1000 gold", rich.Output);
        Assert.Contains("textArrowCount \"1\"", rich.Output);
        Assert.Equal("500", rich.Pref("UserCoins"));
        Assert.DoesNotContain("panelBuyCoins", rich.Output);
        Assert.Contains("lose", rich.Output);

        // With 900 coins, below the 1000 price, OK opens the purchase panel instead, no coins are
        // taken, and Close ends in a loss.
        Run poor = Play(Progress("NewLevelCount", "10", "UserCoins", "900"), ToLevel(11),
            new[] { "click " + G + "panelGameBegin/panel/BtOK", "wait 1" }, missAll,
            new[] { "click " + G + "panelBuyCoins/panel/BtOK", "wait 0.5" }, Show("panelPurchase"),
            new[] { "click " + G + "panelBuyCoins/panel/BtClose", "wait 1" }, Show("panelBuyCoins", "panelGameOver/panel/lose"));
        Assert.Contains("panelPurchase", poor.Output);
        Assert.Equal("900", poor.Pref("UserCoins"));
        Assert.DoesNotContain("panelBuyCoins", poor.Output);
        Assert.Contains("lose", poor.Output);
    }

    [Fact]
    public void ItemsAreUsedWhenOwnedAndBoughtInTheItemShopOtherwise()
    {
        string right = "panelRight/";
        // The stabiliser prints "NO WIND !" and the navigator prints "ZOOM ADDED !"; a second
        // stabiliser press leads through the warning to the item shop, where item1 at 700 is
        // refused and item0 at 100 is bought: 150 − 100 = 50 coins.
        Run run = Play(Progress("NewLevelCount", "11", "UserCoins", "150"), ToLevel(12),
            new[] { "click " + G + "panelGameBegin/panel/BtOK", "wait 1", "click " + G + right + "buttonStabiliser", "wait 0.2" },
            Show("textEffectArrowCountTwo"), new[] { "click " + G + right + "buttonNavigator", "wait 0.2" },
            Show("textEffectArrowCountTwo", right + "buttonStabiliser/count", right + "buttonNavigator/count"),
            new[] { "click " + G + right + "buttonStabiliser", "wait 0.2" }, Show("dialogWarning"),
            new[] { "click " + G + "dialogWarning/panel/BtOK", "wait 0.5" }, Show("dialogWarningShop/panel"),
            new[] { "click " + G + "dialogWarningShop/panel/item1", "click " + G + "dialogWarningShop/panel/Pay" }, Show("coinNotEnough"),
            new[] { "click " + G + "coinNotEnough/btClose", "click " + G + "dialogWarningShop/panel/item0" },
            Show("dialogWarningShop/panel/price"), new[] { "click " + G + "dialogWarningShop/panel/Pay" },
            Show(right + "buttonStabiliser/count"));

        Assert.Contains("\"NO WIND !\"", run.Output);
        Assert.Contains("\"ZOOM ADDED !\"", run.Output);
        Assert.Equal("0", run.Pref("item_num_zoom"));
        Assert.Contains("dialogWarning\n", run.Output);
        Assert.Contains("item1\n    num \"x9\"\n    price \"700\"", run.Output.Replace("\r", ""));
        Assert.Contains("item7\n    num \"x60\"\n    price \"4500\"", run.Output.Replace("\r", ""));
        Assert.Contains("coinNotEnough", run.Output);
        Assert.Contains("price \"100\"", run.Output);
        Assert.Equal("50", run.Pref("UserCoins"));
        Assert.Equal("1", run.Pref("item_num_no_wind"));
        // The final Show is the stabiliser's count, so the last line containing "count" is that
        // one.
        Assert.Equal("count \"1\"", run.Output.Split('\n').Last(l => l.Contains("count")).Trim());
    }

    /* In-process, to read the shot's path: launch to a level and start it. */
    static void StartLevel(int level, params string[] keys)
    {
        // FreshPrefs points PlayerPrefs at a new file and re-reads GameVar; the statics below are
        // reset because an earlier in-process test may have changed them.
        TestKit.FreshPrefs(Progress(keys));
        GameHelper.NEXTSCENE = 1;
        GameHelper.isTutorialFromHelpButton = false;
        DialogReady.useingame = false;
        Host.Start();
        foreach (string command in ToLevel(level))
        {
            Host.Command(command);
        }
        // Closes the begin panel, just as the scripted tests do after ToLevel.
        Host.Command("click " + G + "panelGameBegin/panel/BtOK");
        Host.Command("wait 1");
    }

    /// <summary>
    /// No move, so the aim stays at the centre; the short wait leaves the bullet in flight, and
    /// callers read PlayerAiming right away and wait out the flight themselves.
    /// </summary>
    static void Release()
    {
        Host.Command("touch down 640 360");
        Host.Command("wait 0.8");
        Host.Command("touch up 640 360");
        Host.Command("wait 0.1");
    }

    [Fact]
    public void WindAboveLevelTenIsShownAndCarriesTheShotUnlessTheNoWindItemIsOn()
    {
        StartLevel(12, "NewLevelCount", "11");
        float wind = GameVar.airSpeed;
        Assert.NotEqual(0f, wind);
        Assert.Contains("textAirSpeed \"" + Utils.GetFloatString(wind) + "\"", Host.Show(G + "textAirSpeed"));

        Release();
        PlayerAiming aiming = PlayerAiming.Instance();
        // The sideways distance between where the shot lands and where it was aimed.
        float drift = aiming.GetFlyingEndPosition().x - aiming.getLastAimDirection().x;
        float distance = aiming.GetTargetAimPosition().z;
        // For example, wind 2 and a target 15 m away give 2 × 0.01 × 15 = 0.3, within 0.02.
        Assert.Equal(wind * 0.01f * distance, drift, 0.02f);
        Host.Command("wait 8");

        Host.Command("click " + G + "panelRight/buttonStabiliser");
        Release();
        // With the no-wind item on, the landing x must match the aim within 0.001.
        Assert.Equal(aiming.getLastAimDirection().x, aiming.GetFlyingEndPosition().x, 0.001f);
        Host.Command("wait 8");
        // The no-wind state ends once the shot is over, so one use covers one shot.
        Assert.False(GameVar.isNoWindState);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void ATargetBeyondTheRifleRangeIsWarnedAndItsShotsFallShortUnlessTheEquippedBulletReachesIt()
    {
        // level 34 stands at 34 m; the starting rifle and bullet reach 32 m
        StartLevel(34, "NewLevelCount", "33");
        Assert.Contains("textTips \"The Sniper rifle range is not enough\"", Host.Show(G + "textTips"));

        Release();
        PlayerAiming aiming = PlayerAiming.Instance();
        Assert.True(aiming.isArrowHitGround());
        // The shot comes down at 32 m, at ground height, short of the target.
        Assert.Equal(32f, aiming.GetFlyingEndPosition().z, 0.01f);
        Assert.Equal(0f, aiming.GetFlyingEndPosition().y, 0.01f);
        Host.Command("wait 8");
        Assert.Contains("textScoreCurrent \"0\"", Host.Show(G + "textScoreCurrent"));
        Assert.Contains("arrowMaxText \"9\"", Host.Show(G + "arrowMaxText"));
        Assert.Empty(Engine.Errors);

        // bullet 4 equipped reaches 50 m: no warning, and the first shot flies to the target
        StartLevel(34, "NewLevelCount", "33", "BuyArrow4", "2");
        Assert.DoesNotContain("range is not enough", Host.Show(G + "textTips"));
        Release();
        Assert.False(PlayerAiming.Instance().isArrowHitGround());
        // The landing depth must be 34 m, within 0.5.
        Assert.Equal(34f, PlayerAiming.Instance().GetFlyingEndPosition().z, 0.5f);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void TheBestScoreOfALaterLevelIsReadUnderTheKeyItIsSavedUnder()
    {
        // level 20 is in the second big level: the score is saved as "Score" + its index
        Run run = Play(Progress("NewLevelCount", "19", "Score19", "77"), ToLevel(20),
            Show("panelGameBegin/panel/bottom/SpriteRight/Score"));
        Assert.Contains("Score \"77\"", run.Output);
    }

    [Fact]
    public void TheComputerOpponentShootsItsBulletsAtTheTargetCentrePlusItsOffset()
    {
        // nothing in this build starts an offline match, so the test starts one
        TestKit.FreshPrefs(Progress());
        GameHelper.NEXTSCENE = 1;
        Host.Start();
        Host.Command("wait 0.5");
        GameHelper.GotoGameScene(GameMode.Vs);
        Host.Command("wait 1");
        // The player's five bullets come first; after them the buy-bullet panel is closed before
        // the opponent's turn.
        Assert.Contains("Label \"YOUR TURN!\"", Host.Show(G + "panelVSTurn"));
        Host.Command("wait 1");
        for (int i = 0; i < 5; i++)
        {
            Release();
            Host.Command("wait 8");
        }
        Host.Command("click " + G + "panelBuyCoins/panel/BtClose");
        Host.Command("wait 1");
        Assert.Contains("Label \"GALIAZZO'S TURN!\"", Host.Show(G + "panelVSTurn"));
        Host.Command("wait 8");
        PlayerAiming aiming = PlayerAiming.Instance();
        Vector3 offset = aiming.GetFlyingEndPosition() - aiming.GetTargetAimPosition();
        // z is dropped, so only the miss in the target's plane is measured; it must be at most
        // 0.6.
        Assert.True(new Vector3(offset.x, offset.y, 0f).magnitude <= 0.06f * 10f);
        // Leaves time for the opponent's remaining shots and the game over.
        Host.Command("wait 40");

        string over = Host.Show(G + "panelGameOverVS");
        Assert.Contains("Score1Text", over);
        Assert.NotEqual("Score1Text \"0\"", over.Split('\n').First(l => l.Contains("Score1Text")).Trim());
        Assert.Empty(Engine.Errors);
        // gameMode is a static that survives in-process, so it is put back for later tests.
        GameVar.gameMode = GameMode.Single;
    }

    [Fact]
    public void TheTutorialFromHelpLeadsThroughOneShot()
    {
        string today = DateTimeOffset.UtcNow.ToUnixTimeSeconds().ToString();
        // Without Progress the tutorial keys are unset, so Help runs the full tutorial.
        Run run = Play(new[] { "BonusCount", "0", "BonusTime", today },
            new[] { "wait 0.5", "click MenuScene/buttonHelp", "wait 1" }, Show("tutorialText"),
            new[] { "touch down 640 360", "touch up 640 360", "wait 0.3" }, Show("tutorialText"),
            new[] { "touch down 640 360", "wait 0.8" }, Show("tutorialText"),
            new[] { "touch move 660 360", "wait 0.2" }, Show("tutorialText"),
            new[] { "touch up 660 360", "wait 0.5" }, Show("tutorialText"));

        // The four texts must appear in this order, including the trailing space after "time".
        Assert.Equal(new[] { "Touch the Screen", "Press the screen for a long time ", "Move to aim at 10 Points on the target",
            "Release to shoot" }, run.Output.Split('\n').Where(l => l.StartsWith("tutorialText"))
            .Select(l => l.Substring("tutorialText \"".Length).TrimEnd('"')).ToArray());
        Assert.Equal("1", run.Pref("tutorialOperateButton1"));
        Assert.Equal("1", run.Pref("tutorialOperateButton2"));
    }

    [Fact]
    public void TheRateDialogFollowsTheFifthLevelsWinOnce()
    {
        // NewLevelCount 4 with level 5 gives the fifth level's win; Later, Retry and a second win
        // follow, so panelRate is requested twice.
        Run run = Play(Progress("BuyBow4", "1", "BowDefault", "4", "NewLevelCount", "4"), ToLevel(5),
            new[] { "click " + G + "panelGameBegin/panel/BtOK", "wait 1" }, Shots(5, 0, 0), new[] { "wait 5" },
            Show("panelRate"), new[] { "click " + G + "panelRate/bg/btLater", "wait 0.5", "click " + G + "panelGameOver/panel/win/BtRetry", "wait 1",
                "click " + G + "panelGameBegin/panel/BtOK", "wait 1" }, Shots(5, 0, 0), new[] { "wait 5" }, Show("panelRate", "panelGameOver/panel/win"));

        // The dialog is listed only once across both Shows, and RATE is saved as "1".
        Assert.Equal(1, run.Output.Split('\n').Count(l => l.Trim() == "panelRate"));
        Assert.Equal("1", run.Pref("RATE"));
        Assert.Contains("win", run.Output);
    }
}
