/*
 * Scene 3, the balloon levels: a reward level (8) and a gift level (15) from launch, each balloon
 * aimed at through the scene's camera, checking what the player sees and the coins saved.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

[Collection("in-process")]
public class BalloonsTests
{
    const string G = "GameScene/";

    /* Launch to a level (1-based) with today's bonus taken and the tutorials done, levels open up to it. */
    static void StartLevel(int level, params string[] keys)
    {
        string today = DateTimeOffset.UtcNow.ToUnixTimeSeconds().ToString();
        TestKit.FreshPrefs(new[] { "BonusCount", "0", "BonusTime", today, "tutorialOperate2", "1", "notice1", "1",
            "tutorialBuy0", "1", "tutorialBuy1", "1", "UserCoins", "0", "NewLevelCount", "" + (level - 1) }.Concat(keys).ToArray());
        GameHelper.NEXTSCENE = 1;
        GameHelper.isTutorialFromHelpButton = false;
        DialogReady.useingame = false;
        Host.Start();
        foreach (string command in new[] { "wait 0.5", "click MenuScene/buttonPlay", "wait 0.5",
            "click LevelScene/levelSmall/level" + level, "click LevelScene/dialogReady/Start", "wait 1" })
        {
            Host.Command(command);
        }
    }

    static DestroyByContract[] Balloons()
    {
        return PlayerAiming.Instance().balloonPatternManager.GetComponentsInChildren<DestroyByContract>();
    }

    /* Raise the rifle, drag until the crosshair sits up wind of the balloon (none: far off), release, wait out the flight. */
    static void ShootAt(DestroyByContract balloon)
    {
        Host.Command("touch down 640 360");
        Host.Command("wait 0.8");
        float x = 4640f, y = 360f;
        for (int i = 0; balloon != null && i < 8; i++)
        {
            Vector3 p = balloon.transform.position;
            p.x -= GameVar.airSpeed * 0.01f * p.z;
            Vector3 aim = Camera.main.WorldToScreenPoint(p);
            Vector3 cross = UICamera.mainCamera.WorldToScreenPoint(GameController.Instance().crossHairPos.position);
            x = (i == 0 ? 640f : x) + (aim.x - cross.x) * 8f;
            y += (aim.y - cross.y) * 8f;
            Host.Command("touch move " + x + " " + y);
            Host.Command("wait 0.1");
        }
        Host.Command("touch up " + x + " " + y);
        Host.Command("wait 8");
    }

    static string Label(string path)
    {
        return Host.Show(G + path).Trim();
    }

    [Fact]
    public void ARewardLevelBurstsTheAimedBalloonsAndPaysScoreAndUnusedBulletsWhenTheBulletsAreOut()
    {
        StartLevel(8);
        Assert.Equal("level_text \"8\"", Label("level_text"));
        Assert.Equal(9, Host.Show("Balloons").Split('\n').Count(l => l.Trim() == "body"));
        Assert.Contains("table(Clone)", Host.Show("Balloons"));

        // the day's first play pays ten times: 100 a balloon
        ShootAt(Balloons()[0]);
        Assert.Equal(8, PlayerAiming.Instance().GetBalloonCount());
        Assert.Equal(8, Balloons().Length);
        Assert.Equal("textScoreVSContainer \"100\"", Label("textScoreVSContainer"));
        ShootAt(null);
        Assert.Equal(8, Balloons().Length);
        Assert.Equal("textArrowCount \"8\"", Label("textArrowCount"));
        for (int i = 0; i < 8; i++)
        {
            ShootAt(null);
        }
        Host.Command("wait 2");
        // coins: the level's 100 + the score 100, no bullet left
        Assert.Equal("TextScore \"200\"", Label("panelGameOver/panel/reward/TextScore"));
        Assert.Equal(200, GameVar.GetUserCoins());

        // Retry: a fresh pattern of nine, and now a balloon is worth 10
        Host.Command("click " + G + "panelGameOver/panel/reward/BtRetry");
        Host.Command("wait 1");
        Assert.Equal(9, Balloons().Length);
        Assert.Equal(9, PlayerAiming.Instance().GetBalloonCount());
        ShootAt(Balloons()[4]);
        Assert.Equal(8, Balloons().Length);
        Assert.Equal("textScoreVSContainer \"10\"", Label("textScoreVSContainer"));
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void AGiftLevelShowsItsTipAndEndsWhenEveryBalloonIsGone()
    {
        StartLevel(15);
        Assert.Equal(GameMode.Gift, GameVar.gameMode);
        Assert.Equal("level_text \"15\"", Label("level_text"));
        Assert.Equal("textTips \"This stage has joined the effect of the wind\"", Label("textTips"));
        for (int i = 0; i < 9; i++)
        {
            ShootAt(Balloons()[0]);
        }
        Host.Command("wait 2");
        Assert.Empty(Balloons());
        // coins: the level's 200 + 9 balloons at 100 + one unused bullet at 10
        Assert.Equal("TextScore \"1110\"", Label("panelGameOver/panel/reward/TextScore"));
        Assert.Equal(1110, GameVar.GetUserCoins());
        Assert.Empty(Engine.Errors);
    }
}
