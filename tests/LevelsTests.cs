/*
 * The level screen (scene 2): each job from launch through the host's commands, checking what
 * the player sees, what was saved and where the game goes.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[Collection("in-process")]
public class LevelsTests
{
    /* The menu with today's bonus already collected, then a tap on a menu button. */
    static void Launch(string menuButton, params string[] prefs)
    {
        // Prefs passed by the caller come first and the bonus keys are appended, so the menu never
        // shows the daily bonus. The statics reset here could otherwise carry over from other
        // tests in the collection.
        string today = DateTimeOffset.UtcNow.ToUnixTimeSeconds().ToString();
        TestKit.FreshPrefs(prefs.Concat(new[] { "BonusCount", "0", "BonusTime", today }).ToArray());
        GameHelper.NEXTSCENE = 1;
        GameVar.levelBig = -1;
        DialogReady.useingame = false;
        Host.Start();
        Host.Command("wait 0.5");
        Host.Command("click MenuScene/" + menuButton);
        // Each wait of 0.5 lets the scene switch finish, first into the menu and then after the
        // button press.
        Host.Command("wait 0.5");
    }

    /// <summary>
    /// Active returns false for a missing path as well as for an inactive one, so asserts on closed
    /// panels work either way.
    /// </summary>
    static bool Active(string path)
    {
        GameObject go = Engine.Find(path);
        return go != null && go.activeInHierarchy;
    }

    [Theory]
    [InlineData(3, GameMode.Single)]
    [InlineData(7, GameMode.Reward)]
    [InlineData(14, GameMode.Gift)]
    public void GridOpensLevelsUpToTheSavedCountAndAnOpenLevelStartsThroughTheReadyDialog(int unlocked, GameMode mode)
    {
        // Worked example for 3 unlocked: level4 is open and level5 is locked. Level 1 has 3 stars
        // and level 2 has 2, so level 2's third star uses the starb sprite. Their scores of 1000
        // and 1 give one rewardcup and one rewardcupx.
        Launch("buttonPlay", "NewLevelCount", "" + unlocked, "StarCount0", "3", "Score0", "1000", "StarCount1", "2", "Score1", "1");
        string open = "LevelScene/levelSmall/level" + (unlocked + 1);
        string locked = "LevelScene/levelSmall/level" + (unlocked + 2);

        Transform grid = Engine.Find("LevelScene/levelSmall").transform;
        // The grid holds exactly 150 children whose names start with "level".
        Assert.Equal(150, Enumerable.Range(0, grid.childCount).Count(i => grid.GetChild(i).name.StartsWith("level")));
        string first = Host.Show("LevelScene/levelSmall/level1") + Host.Show("LevelScene/levelSmall/level2");
        Assert.Contains("level \"1\"\n  star1 [stara]\n  star2 [stara]\n  star3 [stara]", first);
        Assert.Contains("level \"2\"\n  star1 [stara]\n  star2 [stara]\n  star3 [starb]", first);
        Assert.Contains("cup [rewardcup]", first);
        Assert.Contains("cup [rewardcupx]", first);
        Assert.Contains("index(Clone) [index]", Host.Show(open));
        Assert.Contains("level \"" + (unlocked + 1) + "\"", Host.Show(open));
        Assert.Contains("lock [lock]", Host.Show(locked));
        // A locked level shows its lock and no number label.
        Assert.DoesNotContain("level \"", Host.Show(locked));

        // Clicking the locked level must not open the ready dialog; only the open one does.
        Host.Command("click " + locked);
        Assert.False(Active("LevelScene/dialogReady"));
        Host.Command("click " + open);
        Assert.True(Active("LevelScene/dialogReady"));
        Host.Command("click LevelScene/dialogReady/Start");

        // Start loads scene 0 with NEXTSCENE 3, so the game is reached by way of scene 0.
        // levelSmall is the zero-based index: for 3 unlocked, level4 gives 3.
        Assert.Equal(0, Application.loadedLevel);
        Assert.Equal(3, GameHelper.NEXTSCENE);
        Assert.Equal(unlocked, GameVar.levelSmall);
        Assert.Equal(GameVar.getBigLevelIndex(unlocked), GameVar.levelBig);
        // The mode follows the chosen level: level 4 is Single, level 8 is Reward and level 15 is
        // Gift.
        Assert.Equal(mode, GameVar.gameMode);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void ReadyDialogGiftShowsATrialBulletAndCloseOrEscapeWithdrawIt()
    {
        Launch("buttonPlay", "FIRST_OPENGIFT", "1");
        StringWriter log = TestKit.Log();
        Host.Command("click LevelScene/levelSmall/level1");
        Host.Command("click LevelScene/dialogReady/Gift");

        // The Gift button picks a trial bullet id from 1 to 9 and sets useingame. It then shows
        // that bullet's clone and stability and hides itself. GetArrowIndex then returns the same
        // id.
        int id = DialogReady.Try_ArrowId;
        Assert.InRange(id, 1, 9);
        Assert.True(DialogReady.useingame);
        string dialog = Host.Show("LevelScene/dialogReady");
        Assert.Contains("ReadyArrow\n    bullet" + id + "(Clone)", dialog);
        Assert.Contains("text \"" + Var.arrowStability[id] + "\"", dialog);
        Assert.Contains("finger [finger]", dialog);
        Assert.DoesNotContain("Gift", dialog);
        Assert.Equal(id, GameVar.GetArrowIndex());
        Assert.All(Enumerable.Range(1, 9), i => Assert.True(Var.arrowDistance[i] > 0 && Var.arrowStability[i] > 0));
        Host.Command("wait 1");
        // About a second after the gift, the log shows a custom ad request.
        Assert.Contains("RiseSdk: ShowAd custom", log.ToString());

        Host.Command("click LevelScene/dialogReady/Close");
        Assert.False(Active("LevelScene/dialogReady"));
        Assert.False(DialogReady.useingame);

        Host.Command("click LevelScene/levelSmall/level1");
        // useingame is forced to true before Escape, so the assert sees Escape clearing it and not
        // the false left over from Close.
        DialogReady.useingame = true;
        Host.Command("key Escape");
        Assert.False(Active("LevelScene/dialogReady"));
        Assert.False(DialogReady.useingame);
        // Escape closes the dialog but keeps the player in scene 2 with the level grid showing.
        Assert.Equal(2, Application.loadedLevel);
        Assert.True(Active("LevelScene/levelSmall"));
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void BackAndEscapeWalkThePanelStackDownToTheMenu()
    {
        Launch("buttonPlay");
        Host.Command("click LevelScene/buttonShop");
        // The coin button replaces the open shop with the purchase panel. Escape then steps back
        // to the shop, Back returns to the grid, and a final Escape leaves for the menu (scene 1)
        // within 0.2 s.
        Host.Command("click LevelScene/buttonCoin");
        Assert.True(Active("LevelScene/panelPurchase"));
        Assert.False(Active("LevelScene/panelShopUI"));

        Host.Command("key Escape");
        Assert.False(Active("LevelScene/panelPurchase"));
        Assert.True(Active("LevelScene/panelShopUI"));
        Host.Command("click LevelScene/buttonBack");
        Assert.False(Active("LevelScene/panelShopUI"));
        Assert.True(Active("LevelScene/levelSmall"));
        Host.Command("key Escape");
        Host.Command("wait 0.2");
        Assert.Equal(1, Application.loadedLevel);
        Assert.True(Active("MenuScene/buttonPlay"));
    }

    [Fact]
    public void CoinAndGoShopButtonsOpenThePurchasePanelAndCloseHidesTheCoinPrompt()
    {
        Launch("buttonShop", "UserCoins", "0");
        // With 0 coins, Buy opens the "Not enough coins!" prompt over the shop. Close hides only
        // the prompt, and GoShop swaps it for the purchase panel.
        Host.Command("click LevelScene/panelShopUI/buttonBuy");
        Assert.Contains("text \"Not enough coins!\"", Host.Show("LevelScene/coin_not"));
        Host.Command("click LevelScene/coin_not/buttonClose");
        Assert.False(Active("LevelScene/coin_not"));
        Assert.True(Active("LevelScene/panelShopUI"));

        Host.Command("click LevelScene/panelShopUI/buttonBuy");
        Host.Command("click LevelScene/coin_not/buttonGoShop");
        Assert.False(Active("LevelScene/coin_not"));
        Assert.True(Active("LevelScene/panelPurchase"));
        Host.Command("click LevelScene/buttonBack");
        Assert.False(Active("LevelScene/panelPurchase"));
        Host.Command("click LevelScene/buttonCoin");
        Assert.True(Active("LevelScene/panelPurchase"));
        Assert.Empty(Engine.Errors);
    }

    static string[] EquipLabels(Run run)
    {
        // This keeps the quoted text of each "label" line starting with EQUIP, which covers both
        // EQUIP and EQUIPPED.
        return run.Output.Split('\n').Where(l => l.Contains("label \"EQUIP")).Select(l => l.Split('"')[1]).ToArray();
    }

    [Fact]
    public void ShopBuysEquipsAndBrowsesAndKeepsItAllAfterARestart()
    {
        // The second run starts from this same prefs string, so whatever it finds equipped has to
        // come from what the first run saved.
        string prefs = TestKit.Prefs("UserCoins", "4000");
        string ui = "LevelScene/panelShopUI/";
        Run run = TestKit.Host(prefs, "wait 0.5", "click MenuScene/buttonShop", "wait 0.5",
            "show LevelScene/panelShopUI", "show LevelScene/panelShop",
            "click " + ui + "uiBowContainer/buttonRight", "click " + ui + "buttonBuy", "show LevelScene/coin_not",
            "show LevelScene/coinsTotal", "click LevelScene/coin_not/buttonClose",
            "click " + ui + "uiBowContainer/buttonLeft", "click " + ui + "buttonBuy", "show " + ui + "buttonEquip",
            "click " + ui + "uiBowContainer/buttonLeft", "show " + ui + "buttonEquip",
            "click " + ui + "buttonEquip", "show " + ui + "buttonEquip",
            "click " + ui + "uiBowContainer/buttonLeft", "wait 0.3", "show " + ui + "uiBowContainer/name",
            "click " + ui + "buttonInfo", "show " + ui + "textInfo", "click " + ui + "buttonInfo", "show " + ui + "textInfo",
            "click " + ui + "tab2", "click " + ui + "uiPartContainer/buttonRight", "show " + ui + "buttonBuy",
            "click " + ui + "buttonBuy", "show " + ui + "buttonEquip", "show LevelScene/coinsTotal");

        Assert.Contains("label \"BOW\"", run.Output);
        Assert.Contains("label \"SCOPE\"", run.Output);
        Assert.DoesNotContain("CHARACTER", run.Output);
        Assert.Contains("name \"Phantom Gladiator\"", run.Output);
        Assert.Contains("coins \"2000\"\n    label \"BUY\"", run.Output);
        Assert.Contains("dot1 [dian_1]", run.Output);
        Assert.Contains("value \"+ 50%\"", run.Output);
        Assert.Contains("  bow\n    gun1(Clone)", run.Output);
        Assert.Contains("text \"Not enough coins!\"", run.Output);
        // The total is still 4000 after the failed buy: a refused purchase takes no coins.
        Assert.Contains("coinsTotal \"4000\"", run.Output);
        // One label per buttonEquip show, in command order: equipped, then a bought but unequipped
        // bow, then equipped after the Equip click, then the scope bought at the end.
        Assert.Equal(new[] { "EQUIPPED", "EQUIP", "EQUIPPED", "EQUIPPED" }, EquipLabels(run));
        Assert.Contains("name \"Nighthawk D27\"", run.Output);
        Assert.Contains("textInfo \"" + Var.bowDesp[4], run.Output);
        // textInfo appears exactly once. The second Info click hides it, so that show prints
        // nothing.
        Assert.Equal(1, run.Output.Split("textInfo").Length - 1);
        Assert.Contains("buttonBuy\n  coins \"2000\"", run.Output);
        Assert.Contains("coinsTotal \"0\"", run.Output);
        // Worked numbers: 4000 coins minus a 2000 bow and a 2000 scope leaves 0. BuyBow2 stays
        // unset because that bow was never affordable.
        Assert.Equal("0", run.Pref("UserCoins"));
        Assert.Equal("1", run.Pref("BuyBow1"));
        Assert.Equal("0", run.Pref("BowDefault"));
        Assert.Equal("2", run.Pref("BuyMiaoZhunJing2"));
        Assert.Null(run.Pref("BuyBow2"));

        Run again = TestKit.Host(prefs, "wait 0.5", "click MenuScene/buttonShop", "wait 0.5", "show " + ui + "buttonEquip",
            "click " + ui + "uiBowContainer/buttonLeft", "show " + ui + "buttonEquip",
            "click " + ui + "tab2", "click " + ui + "uiPartContainer/buttonRight", "show " + ui + "buttonEquip");
        Assert.Equal(new[] { "EQUIP", "EQUIPPED", "EQUIPPED" }, EquipLabels(again));
        Assert.DoesNotContain("Exception", run.Log + again.Log);
    }

    [Fact]
    public void AchievementAwardIsCollectedOnceInTheMenuOrTheShopTheButtonPulsesWhileOneWaitsAndTheShopComesBack()
    {
        // SceneCount values set the achievement progress and UserCoins starts at 0. Collecting
        // task3 twice shows 100 coins, so it pays only once.
        Launch("buttonAchievement", "SceneCount0", "60", "SceneCount1", "10", "UserCoins", "0");
        Host.Command("click MenuScene/panelAchievement/grid/task3/btCollect");
        Host.Command("click MenuScene/panelAchievement/grid/task3/btCollect");
        Host.Command("wait 0.1");
        Assert.Contains("Label \"100\"", Host.Show("MenuScene/BtCoin"));
        Host.Command("click MenuScene/panelAchievement/buttonClose");
        Host.Command("wait 0.5");
        Assert.False(Active("MenuScene/panelAchievement"));
        Host.Command("click MenuScene/buttonShop");
        Host.Command("wait 0.5");

        Host.Command("click LevelScene/btAchivements");
        Assert.False(Active("LevelScene/panelShop"));
        string task0 = Host.Show("LevelScene/dialogAchievements/grid/task0");
        Assert.Contains("name \"Play " + Var.sceneNames[0] + " 10 times\"", task0);
        Assert.Contains("progress \"10/10\"", task0);
        Assert.Contains("progress \"60/100\"", Host.Show("LevelScene/dialogAchievements/grid/task2"));
        // Task2 at 60/100 is incomplete and has no collect button.
        Assert.DoesNotContain("btCollect", Host.Show("LevelScene/dialogAchievements/grid/task2"));

        Host.Command("click LevelScene/dialogAchievements/grid/task0/btCollect");
        Host.Command("click LevelScene/dialogAchievements/grid/task0/btCollect");
        Assert.Contains("label \"COLLECTED\"", Host.Show("LevelScene/dialogAchievements/grid/task0"));
        // The double click on task0 adds 100 once more, for 200. Its award is then recorded as
        // collected under id 11.
        Assert.Equal(200, GameVar.GetUserCoins());
        Assert.True(ItemManager.Instance().IsTaskAwardCollected(11));

        Host.Command("click LevelScene/dialogAchievements/buttonClose");
        Host.Command("wait 0.5");
        Assert.False(Active("LevelScene/dialogAchievements"));
        Assert.True(Active("LevelScene/panelShop"));
        Assert.False(LevelScene.Instance().GetIsGunShow());
        Host.Command("wait 1.5");
        // After closing, the shop returns without the gun. While task1 still waits, the
        // achievement button pulses, with its scale between 1 and 1.15.
        Assert.True(Engine.Find("LevelScene/btAchivements").GetComponent<TweenScale>().enabled);
        Assert.InRange(Engine.Find("LevelScene/btAchivements").transform.localScale.x, 1f, 1.15f);

        Host.Command("click LevelScene/btAchivements");
        Host.Command("click LevelScene/dialogAchievements/grid/task1/btCollect");
        Host.Command("click LevelScene/dialogAchievements/buttonClose");
        Host.Command("wait 0.5");
        Assert.False(Engine.Find("LevelScene/btAchivements").GetComponent<TweenScale>().enabled);
        // Worked total: 0 + 100 + 100 + 300 from task1 = 500. With nothing left to collect, the
        // pulse stops.
        Assert.Equal(500, PlayerPrefs.GetInt("UserCoins"));
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void DailyBonusButtonReturnsToTheMenuShowingTheDailyBonus()
    {
        // Fresh prefs leave today's bonus uncollected, so the daily bonus button in the level
        // scene returns to the menu at Day 1 with Collect available.
        Run run = TestKit.Host(TestKit.Prefs(), "wait 0.5", "click MenuScene/buttonPlay", "wait 0.5",
            "click LevelScene/btDailyBouns", "wait 0.3", "show MenuScene/panelDailyBonus");

        Assert.Contains("textDay \"Day 1\"", run.Output);
        Assert.Contains("buttonCollect", run.Output);
    }

    [Fact]
    public void WatchAdAsksForRewardedAd51OnlyWhileTheShopIsOpen()
    {
        Launch("buttonPlay");
        StringWriter log = TestKit.Log();
        Host.Command("click LevelScene/watchAD");
        // Outside the shop, watchAD logs no rewarded ad. After the shop opens, it asks for
        // rewarded ad 51.
        Assert.DoesNotContain("ShowRewardAd 51", log.ToString());
        Host.Command("click LevelScene/buttonShop");
        Host.Command("click LevelScene/watchAD");
        Assert.Contains("RiseSdk: ShowRewardAd 51", log.ToString());
    }

    /* LevelScene never shows the stage list in this build, so the test shows it itself. */
    [Fact]
    public void StageListShowsLocksAndStarsOpensAStageAndUnlocksOneForCoins()
    {
        // Three stars on each of 17 levels gives 17 × 3 = 51, which shows as stage 1's "51/90".
        // christmasShow and 50000 coins are added for the unlock later.
        string[] stars = Enumerable.Range(0, 17).SelectMany(i => new[] { "StarCount" + i, "3" }).ToArray();
        Launch("buttonPlay", stars.Concat(new[] { "christmasShow", "1", "UserCoins", "50000" }).ToArray());
        // The stage list starts hidden, and clicking a stage hides it again, so it is reactivated
        // before each show or click.
        Engine.Find("LevelScene/levelBig").SetActiveRecursively(true);
        string list = Host.Show("LevelScene/levelBig");
        Assert.Contains("stage1\n    name \"" + Var.sceneNames[0] + "\"\n    stars \"51/90\"", list);
        Assert.Contains("stage2\n    name \"" + Var.sceneNames[1] + "\"\n    stars \"0/90\"", list);
        Assert.Contains("stage3\n    lock [lock]\n    name \"" + Var.sceneNames[2] + "\"\n    stars \"Need 60\"", list);

        Host.Command("click LevelScene/levelBig/stage2");
        Assert.Equal(1, GameVar.levelBig);
        Assert.True(Active("LevelScene/levelSmall"));
        Assert.False(Active("LevelScene/levelBig"));

        Engine.Find("LevelScene/levelBig").SetActiveRecursively(true);
        Host.Command("click LevelScene/levelBig/stage3");
        Assert.Contains("\"Do you want to speed 40000 Gold", Host.Show("LevelScene/dialogWarning"));
        Host.Command("click LevelScene/dialogWarning/panel/BtOK");
        // Worked numbers: 50000 minus the 40000 in the warning leaves 10000. Stage index 2 becomes
        // unlocked and its lock icon is hidden.
        Assert.Equal(10000, GameVar.GetUserCoins());
        Assert.True(GameVar.GetLevelBigLockStatus(2));
        Assert.False(Engine.Find("LevelScene/levelBig/stage3/lock").activeSelf);
        Assert.Empty(Engine.Errors);
    }
}
