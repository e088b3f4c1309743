/*
 * The start and the menu: each job from launch through the host, and the rules of the level
 * table, the dialogs and the player profile.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;
using zenradex;

/// <summary>
/// Each test runs a separate Host through TestKit.Host and reads its Output, Log and saved prefs.
/// The class has no in-process collection attribute.
/// </summary>
public class MenuTests
{
    static Run MenuWith(string prefs, params string[] commands)
    {
        return TestKit.Host(prefs, commands);
    }

    /* From a fresh start whose daily bonus was collected today, so that it does not pop up. */
    static Run Menu(params string[] commands)
    {
        return MenuWith(Collected(), commands);
    }

    /// <summary>
    /// BonusCount 0 with BonusTime now marks today's bonus as collected, so the panel stays away.
    /// </summary>
    static string Collected()
    {
        return TestKit.Prefs("BonusCount", "0", "BonusTime", DateTimeOffset.UtcNow.ToUnixTimeSeconds().ToString());
    }

    static int Count(string text, string part)
    {
        // Regex.Escape makes part match literally, so dots, brackets or quotes in it count as
        // plain text.
        return Regex.Matches(text, Regex.Escape(part)).Count;
    }

    [Fact]
    public void DailyBonusShowsByItselfPaysOnceAndThenShowsCollected()
    {
        Run run = MenuWith(TestKit.Prefs(), "wait 0.9", "show MenuScene/panelDailyBonus", "wait 0.3", "show MenuScene/panelDailyBonus",
            "click MenuScene/panelDailyBonus/buttonCollect", "wait 0.5", "show MenuScene/BtCoin",
            "click MenuScene/buttonDailyBonus", "wait 0.1", "show MenuScene/panelDailyBonus");

        // Three shows split into three pieces means one show printed no panel. That is the first
        // one, at 0.9 s, before the panel appears. shows[1] then spans the BtCoin show, where 100
        // + 100 gives "200".
        string[] shows = run.Output.Split(new[] { "panelDailyBonus\n" }, StringSplitOptions.None);
        Assert.Equal(3, shows.Length);
        Assert.Contains("textDay \"Day 1\"", shows[1]);
        Assert.Contains("textReward \"100\"", shows[1]);
        Assert.Contains("buttonCollect", shows[1]);
        Assert.Contains("Label \"200\"", shows[1]);
        Assert.Contains("collected", shows[2]);
        Assert.DoesNotContain("buttonCollect", shows[2]);
        Assert.Equal("200", run.Pref("UserCoins"));
        // After Day 1, BonusCount is still 0, and a launch the next day offers Day 2.
        Assert.Equal("0", run.Pref("BonusCount"));
    }

    [Fact]
    public void TomorrowsLaunchOffersTheNextDay()
    {
        // Worked numbers: BonusTime a day back with BonusCount 0 offers Day 2 worth 125, and 500 +
        // 125 = 625, with BonusCount going to 1.
        string yesterday = (DateTimeOffset.UtcNow.ToUnixTimeSeconds() - 86400).ToString();
        Run run = MenuWith(TestKit.Prefs("firstOpen", "0", "BonusCount", "0", "BonusTime", yesterday, "UserCoins", "500"),
            "wait 1.5", "show MenuScene/panelDailyBonus", "click MenuScene/panelDailyBonus/buttonCollect", "wait 0.5");

        Assert.Contains("textDay \"Day 2\"", run.Output);
        Assert.Contains("textReward \"125\"", run.Output);
        Assert.Equal("625", run.Pref("UserCoins"));
        Assert.Equal("1", run.Pref("BonusCount"));
    }

    [Fact]
    public void MusicAndSoundButtonsFlipTheirSettingAndKeepItAfterARestart()
    {
        string prefs = Collected();
        // The first run flips both settings. The second run, from the same prefs string, must show
        // both off.
        MenuWith(prefs, "wait 0.5", "click MenuScene/buttonMusic", "click MenuScene/buttonSound");
        Run again = MenuWith(prefs, "wait 0.5", "show MenuScene");

        Assert.Equal("0", again.Pref("SoundOn"));
        Assert.Equal("0", again.Pref("MusicOn"));
        Assert.Contains("buttonMusic [music_2]", again.Output);
        Assert.Contains("buttonSound [sound_2]", again.Output);
        Assert.Contains("Sound_on [off]", again.Output);
    }

    [Fact]
    public void EscapeClosesTheOpenPanelFirstThenExits()
    {
        string[] panels = { "BtCoin:panelPurchase", "buttonOnSale:panelOnSale" };
        var commands = panels.SelectMany(p => new[]
        {
            "click MenuScene/" + p.Split(':')[0], "show MenuScene/" + p.Split(':')[1], "key Escape", "wait 0.5", "show MenuScene/" + p.Split(':')[1]
        });
        // Each panel is opened, shown, closed with Escape and shown again. The final Escape at the
        // bare menu exits, so the trailing show prints nothing.
        Run run = Menu(new[] { "wait 0.5" }.Concat(commands).Concat(new[] { "key Escape", "show" }).ToArray());

        foreach (string p in panels)
        {
            // Each panel name appears once, so Escape closed each one and did not exit with a
            // panel open.
            Assert.Equal(1, Count(run.Output, p.Split(':')[1]));
        }
        Assert.Contains("textOnSaleTime \"47:59:5", run.Output);
        Assert.Equal(1, Count(run.Log, "RiseSdk: OnExit"));
        Assert.DoesNotContain("BtCoin", run.Output);
    }

    [Fact]
    public void ExitButtonEndsTheProgram()
    {
        Run run = Menu("wait 0.5", "click MenuScene/GameExit", "show");

        Assert.Contains("RiseSdk: OnExit", run.Log);
        // Output is empty because the show after GameExit never prints.
        Assert.Equal("", run.Output);
    }

    [Fact]
    public void HomeKeyShowsAnAdTwoSecondsAfterEveryOtherCountedReturnAcrossScenes()
    {
        // There are four pause and resume pairs across the menu and the level scene, and two ads
        // are expected, one per two counted returns. The 2.5 s waits cover the 2 s delay.
        Run run = Menu("wait 0.5", "pause", "resume", "wait 1.5", "show HomeKey", "wait 1",
            "click MenuScene/buttonPlay", "wait 0.5",
            "pause", "resume", "wait 2.5", "pause", "resume", "wait 2.5", "pause", "resume", "wait 2.5", "show HomeKey");

        Assert.Equal(2, Count(run.Output, "HomeKey"));
        Assert.Equal(2, Count(run.Log, "RiseSdk: ShowAd custom"));
    }
}

[Collection("in-process")]
public class MenuInProcessTests
{
    /* The menu with today's bonus already collected. */
    static void Launch(params string[] prefs)
    {
        string today = DateTimeOffset.UtcNow.ToUnixTimeSeconds().ToString();
        TestKit.FreshPrefs(prefs.Concat(new[] { "BonusCount", "0", "BonusTime", today }).ToArray());
        GameHelper.NEXTSCENE = 1;
        Host.Start();
        Host.Command("wait 0.5");
    }

    [Fact]
    public void LaunchShowsCoinsProgressTheCharacterPlayingAndMusicPerSetting()
    {
        // With MusicOn at 0, music plays muted. NewLevelCount 12 shows as "12 / 150", and 100
        // coins show on a fresh start.
        Launch("MusicOn", "0", "NewLevelCount", "12");

        string screen = Host.Show("MenuScene");
        Assert.Contains("Label \"100\"", screen);
        Assert.Contains("levelValue \"12 / 150\"", screen);
        Animation model = Engine.Find("MenuScene/character/character0(Clone)").GetComponent<Animation>();
        // The character plays shejianposs first and switches to huxi within 1.1 s more.
        Assert.True(model.IsPlaying("shejianposs"));
        Host.Command("wait 1.1");
        Assert.True(model.IsPlaying("huxi"));
        AudioSource music = MusicManager.GetInstance().musics[0];
        Assert.True(music.isPlaying && music.mute);
        Host.Command("click MenuScene/buttonMusic");
        Assert.False(music.mute);
        Assert.Empty(Engine.Errors);
    }

    [Theory]
    [InlineData("buttonPlay", 2, 0)]
    [InlineData("buttonVS", 2, 7)]
    [InlineData("buttonShop", 2, 2)]
    [InlineData("buttonHelp", 3, 0)]
    public void MenuButtonsOpenTheirScene(string button, int scene, int panel)
    {
        Launch();
        // These sentinels are reset before the click, so the asserts see only what this click set.
        GameHelper.menuButtonClickId = -1;
        GameHelper.isTutorialFromHelpButton = false;

        Host.Command("click MenuScene/" + button);
        Host.Command("wait 0.5");

        Assert.Equal(scene, Application.loadedLevel);
        Assert.Equal(scene == 3, GameHelper.isTutorialFromHelpButton);
        // Help goes to scene 3 with the tutorial flag set and leaves the click id at -1. The other
        // buttons record their panel id.
        Assert.Equal(scene == 3 ? -1 : panel, GameHelper.menuButtonClickId);
        Assert.Null(Engine.Find("MenuScene"));
        Assert.Empty(Engine.Errors);
    }
}

[Collection("in-process")]
public class MenuRuleTests
{
    [Fact]
    public void LevelTableStartsInRangeOfTheStartingRifleAndLaterNeedsBetterGear()
    {
        LevelLoader.LoadLevels();
        // start and best are the reach of gear index 0 and gear index 4. The table has to stay
        // within start for the first 30 levels and within best for all 150.
        float start = Var.bowDistance[0] + Var.arrowDistance[0];
        float best = Var.bowDistance[4] + Var.arrowDistance[4];
        DataLevel[] levels = Enumerable.Range(0, 150).Select(LevelLoader.getNewLevel).ToArray();

        Assert.All(levels.Take(30), l => Assert.True(l.distance <= start));
        Assert.All(levels, l => Assert.True(l.distance <= best && l.arrowCount <= l.arrowCountMax));
        Assert.Contains(levels, l => l.mapType == 0 && l.distance > start + 20);
        Assert.Contains(levels, l => l.mapType == 1);
        Assert.Contains(levels, l => l.mapType == 2);
        Assert.Equal(0, levels[0].mapType);
        // Asking for level 150, one past the end, gives the same distance as the last level, 149.
        Assert.Equal(levels[149].distance, LevelLoader.getNewLevel(150).distance);
        Assert.All(Enumerable.Range(0, 5).Select(LevelLoader.GetChallengeLevel), l => Assert.InRange(l.arrowCount, 1, 5));
        Assert.All(LevelLoader.taskList, t => Assert.InRange(t.id_big, 1, 13));
        Assert.True(LevelLoader.VsMin[4, 4] > LevelLoader.VsMin[0, 0] && LevelLoader.VsMin[2, 3] <= LevelLoader.VsMax[2, 3]);
    }

    [Fact]
    public void ExperienceIsSavedAsADecimalTotalAndGivesTheLevel()
    {
        TestKit.FreshPrefs();
        // Thresholds: 99 experience is level 1, 100 is level 2 and 300 is level 3.
        Assert.Equal(1, ItemManager.GetLevelFromExp(99));
        Assert.Equal(2, ItemManager.GetLevelFromExp(100));
        Assert.Equal(3, ItemManager.GetLevelFromExp(300));
        int before = CCPlayer.GetSelf().exp;

        GameVar.SaveExp(150);

        // SaveExp adds to the existing total and stores the sum as a decimal string under
        // "expTotal_".
        Assert.Equal((before + 150).ToString(), PlayerPrefs.GetString("expTotal_"));
        Assert.Equal(ItemManager.GetLevelFromExp(before + 150), ItemManager.Instance().GetLevel(0));
    }

    [Fact]
    public void DismissingADialogIsSeenAtOnceAndEndsInRealTimeWhileTheGameIsPaused()
    {
        // The reset clears engine state before this test makes its own dialog. The tiny timeScale
        // stands in for a paused game.
        Engine.Reset();
        GameObject dialog = new GameObject("dialog");
        dialog.transform.localScale = new Vector3(2, 2, 2);
        Time.timeScale = 0.00001f;

        GameHelper.DismissDialog(dialog);
        // A second DismissDialog while one is already running must not restart it or add another
        // listener.
        GameHelper.DismissDialog(dialog);

        Assert.True(dialog.GetComponent<DialogDismissListener>().IsDismissing());
        Engine.Run(0.1f);
        Assert.True(dialog.activeSelf);
        // The dialog is gone after 0.3 s of real time even though game time has barely moved. Its
        // scale is back at 2 afterwards, so it can be shown again at full size.
        Engine.Run(0.2f);
        Assert.False(dialog.activeSelf);
        Assert.False(dialog.GetComponent<DialogDismissListener>().IsDismissing());
        Assert.Equal(2f, dialog.transform.localScale.x);
        Time.timeScale = 1f;
    }
}
