/*
 * The scene components: each self-contained script of the first commit in the place the host's
 * scene descriptions give it, frames run, what it moved, showed or set checked.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

[Collection("in-process")]
public class ComponentsTests
{
    /* A scene built as the host builds one, from the given description. */
    static void Build(Action description)
    {
        // Build starts from Engine.Reset, so each call gets a scene made only from its own
        // description and none of the objects left by earlier tests in the shared collection. This
        // also holds for calls made again later in the same test.
        Engine.Reset();
        Engine.MadeOnDemand = Scenes.IsEngineOrNgui;
        // The builder ignores the scene index it is handed. Whichever index LoadScene asks for,
        // the description passed to Build is what runs, so LoadScene(1) here only triggers it.
        Engine.SceneBuilder = i => description();
        Engine.LoadScene(1);
    }

    /* The five backdrops with their props under SceneManager, as scenes 1 and 3 have them. */
    static SceneManager Backdrops()
    {
        // manager is assigned inside the lambda that LoadScene runs. It is set by the time
        // SetScene is called below, and would still be null if the description never ran.
        SceneManager manager = null;
        Build(() =>
        {
            manager = new GameObject("SceneManager").AddComponent<SceneManager>();
            manager.scenes = new GameObject[Var.MAX_SCENE_COUNT];
            for (int i = 0; i < manager.scenes.Length; i++)
            {
                manager.scenes[i] = new GameObject("scene" + i);
                manager.scenes[i].transform.parent = manager.transform;
                // A new GameObject has no children of its own, so this Find depends on the engine
                // making "clouds" on demand, as configured in Build. EffectCloud goes on before
                // EnvironmentProps adds the rest of the backdrop for index i.
                manager.scenes[i].transform.Find("clouds").gameObject.AddComponent<EffectCloud>();
                Scenes.EnvironmentProps(manager.scenes[i], i);
            }
        });
        // SetScene(0) followed by one Frame gives scene 0's components their first update before
        // any test reads positions or flags. Tests that look at another backdrop call SetScene
        // again and run another Frame.
        manager.SetScene(0);
        Engine.Frame();
        return manager;
    }

    /// <summary>
    /// At returns the transform at a slash-separated path; if Engine.Find returns null for the
    /// path, this throws instead of returning null.
    /// </summary>
    static Transform At(string path)
    {
        return Engine.Find(path).transform;
    }

    [Fact]
    public void BallFallsIsDestroyedBelowMinusThreeAndTheNextFallsHalfASecondLater()
    {
        Backdrops();
        BallMgr mgr = Engine.Find("SceneManager/scene0/balls").GetComponent<BallMgr>();
        // balls is re-queried on each call, so destroyed balls drop out and new ones show up. The
        // template mgr.ballObj is left out even though it is also named "ball".
        Func<GameObject[]> balls = () => mgr.GetComponentsInChildren<Transform>()
            .Select(t => t.gameObject).Where(g => g.name == "ball" && g != mgr.ballObj).ToArray();

        Assert.Single(balls());
        Assert.InRange(balls()[0].transform.localPosition.y, 3.9f, 4f);
        // Worked trace: the ball starts between 3.9 and 4, and one second later it is between 0
        // and -3, so it has fallen at least 4 units. Another 0.3 s takes it past -3, where it no
        // longer exists.
        Engine.Run(1f);
        Assert.InRange(balls()[0].transform.localPosition.y, -3f, 0f);
        Engine.Run(0.3f);
        Assert.Empty(balls());
        // The replacement appears within the following half second and is then still near the top
        // (3.5 to 4). This means it has fallen at most half a unit since it appeared.
        Engine.Run(0.5f);
        Assert.InRange(balls()[0].transform.localPosition.y, 3.5f, 4f);
        // The template itself stays at the spawn point (-6, 4, 30) while the balls made from it
        // fall.
        Assert.Equal(new Vector3(-6f, 4f, 30f), mgr.ballObj.transform.localPosition);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void BalloonPathsStartThreeSecondsApartAndLoopFromPointOne()
    {
        SceneManager manager = Backdrops();
        manager.SetScene(1);
        Engine.Frame();
        // moved(i) is how far path i's target has travelled from that path's point0. A value of
        // exactly 0 means that path has not started yet.
        Func<int, float> moved = i => Vector3.Distance(At("SceneManager/scene1/balloons/path" + i + "/target").localPosition,
            At("SceneManager/scene1/balloons/path" + i + "/point0").localPosition);

        // After 2 s, path0 has moved about 2 units and path1 none. After 5 s, path1 has moved the
        // same 2 units and path2 none, which puts the starts 3 s apart at roughly 1 unit per
        // second.
        Engine.Run(2f);
        Assert.InRange(moved(0), 1.9f, 2.2f);
        Assert.Equal(0f, moved(1));
        Engine.Run(3f);
        Assert.InRange(moved(1), 1.9f, 2.2f);
        Assert.Equal(0f, moved(2));
        // the round 1-2-3 and back to 1 is 4.1 + 2.8 + 4.1 + 4.6 units long; point 0 is left behind
        Engine.Run(7f);
        // Both minima start at 9 so that any closer distance seen over the frames replaces them.
        float nearest1 = 9f, nearest0 = 9f;
        // Sampling every single Frame, not just the end of a Run, catches the brief moment the
        // target passes point1. If only the end were checked, that pass could fall between
        // samples.
        for (int i = 0; i < 150; i++)
        {
            Engine.Frame();
            Vector3 at = At("SceneManager/scene1/balloons/path0/target").localPosition;
            nearest1 = Mathf.Min(nearest1, Vector3.Distance(at, At("SceneManager/scene1/balloons/path0/point1").localPosition));
            nearest0 = Mathf.Min(nearest0, Vector3.Distance(at, At("SceneManager/scene1/balloons/path0/point0").localPosition));
        }
        // Passing within 0.1 of point1 while never coming within 1 of point0 shows the loop
        // returns to point1, not to the path's start.
        Assert.True(nearest1 < 0.1f && nearest0 > 1f);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void BirdsGetRandomSpeedsTheDriftingBalloonStaysAboveTwoDetailShowsOnACapableDevice()
    {
        SceneManager manager = Backdrops();
        BalloonSpeedMgr birds = Engine.Find("SceneManager/scene2/birds").GetComponent<BalloonSpeedMgr>();
        manager.SetScene(2);
        Engine.Frame();
        // Every PathLogic under the birds must have a speed between 0.5 and 1.5, the range the
        // test name calls random.
        foreach (PathLogic path in birds.GetComponentsInChildren<PathLogic>())
        {
            Assert.InRange(path.speed, 0.5f, 1.5f);
        }
        // On the default device both the detail and static layers of scene 2 are active. The
        // weak-device case in the next test hides the detail layer.
        Assert.True(Engine.Find("SceneManager/scene2/detail").activeInHierarchy);
        Assert.True(Engine.Find("SceneManager/scene2/static").activeInHierarchy);

        manager.SetScene(3);
        Engine.Run(1f);
        Vector3 balloon = At("SceneManager/scene3/balloon").position;
        // After 1 s in scene 3, the drifting balloon's height is exactly 2 and its depth exactly
        // 60. Only x has changed, landing between 8.1 and 8.4.
        Assert.Equal(2f, balloon.y);
        Assert.InRange(balloon.x, 8.1f, 8.4f);
        Assert.Equal(60f, balloon.z);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void ChristmasManWalksRestartsAfterAPauseAndIsHiddenWithTheDetailOnWeakDevices()
    {
        Build(() => Scenes.MenuBackdrop(new GameObject("MenuScene")));
        Transform man = At("MenuScene/backdrop/christmasMan");
        // Worked timeline: at 6 s the man is near x = 0, at 11.5 s he stands exactly at 12 (the
        // end of the walk, paused), and by 15.1 s he has restarted from the far side (-12 to -9).
        Engine.Run(6f);
        Assert.InRange(man.position.x, -1f, 1f);
        Engine.Run(5.5f);
        Assert.Equal(12f, man.position.x);
        Engine.Run(3.6f);
        Assert.InRange(man.position.x, -12f, -9f);

        // Both thresholds are set one above what Platform reports, so the device counts as weak.
        // Var is static and shared with the rest of the collection, so the finally block puts the
        // saved values back even when an assertion fails.
        int sdk = Var.DISABLE_ANDROID_SDK_LEVEL, memory = Var.DISABLE_MEMORY;
        Var.DISABLE_ANDROID_SDK_LEVEL = Platform.GetSDKLevel() + 1;
        Var.DISABLE_MEMORY = Platform.GetMemoryInfo() + 1;
        try
        {
            // Build is called again after the thresholds change, so the new backdrop's components
            // read the weak-device settings on their first frame.
            Build(() => Scenes.MenuBackdrop(new GameObject("MenuScene")));
            Engine.Frame();
            Assert.False(Engine.Find("MenuScene/backdrop/christmasMan").activeSelf);
            SceneManager manager = Backdrops();
            manager.SetScene(2);
            Engine.Frame();
            Assert.True(Engine.Find("SceneManager/scene2/static").activeSelf);
            Assert.False(Engine.Find("SceneManager/scene2/detail").activeSelf);
        }
        finally
        {
            Var.DISABLE_ANDROID_SDK_LEVEL = sdk;
            Var.DISABLE_MEMORY = memory;
        }
    }

    [Fact]
    public void MenuBackdropSwaysTurnsFramesTheViewportReplaysTheLightAndShowsBirdsByChance()
    {
        Build(() => Scenes.MenuBackdrop(new GameObject("MenuScene")));
        // ganlv is changed before any frame runs, so the birds' first update already sees it. With
        // 10 the flock is shown; with 1 (set again below) it stays hidden.
        Engine.Find("MenuScene/backdrop/birds").GetComponent<texiaoMgr>().ganlv = 10;
        // The far lightmap is already in place straight after Build, before any frame has run.
        Assert.Same(Resources.Load("LightmapFar-0"), LightmapSettings.lightmaps[0].lightmapFar);
        Engine.Run(0.5f);

        Transform camera = At("MenuScene/backdrop/camera");
        // After 0.5 s the camera sits at x 0.075 and yaw 0.3 degrees, and the sky at yaw 7.5
        // degrees. If each starts from zero, these are rates of 0.15 units, 0.6 degrees and 15
        // degrees per second.
        Assert.Equal(0.075f, camera.position.x, 3);
        Assert.Equal(0.3f, camera.localEulerAngles.y, 3);
        Assert.Equal(7.5f, At("MenuScene/backdrop/sky").localEulerAngles.y, 3);
        Rect view = Engine.Find("MenuScene/backdrop/viewport").GetComponent<Camera>().rect;
        Assert.Equal(0.3897f, view.width, 3);
        Assert.Equal(0.3464f, view.height, 3);
        // The viewport camera's orthographicSize is expected to equal the rect height that was set
        // along with it.
        Assert.Equal(view.height, Engine.Find("MenuScene/backdrop/viewport").GetComponent<Camera>().orthographicSize);
        Assert.True(Engine.Find("MenuScene/backdrop/birds/flock").activeSelf);
        // The tree's visibility is compared with GetFestivalType at run time, so the assertion
        // holds on any day.
        Assert.Equal(GameHelper.GetFestivalType() == Festivals.Christmas, Engine.Find("MenuScene/backdrop/christmasTree").activeSelf);

        TweenAlpha light = Engine.Find("MenuScene/backdrop/light").GetComponent<TweenAlpha>();
        // At 1.05 s the light's tween is off with alpha at 1. By 1.35 s it is running again with
        // alpha between 0.3 and 0.5, so the fade is replayed and not played just once.
        Engine.Run(0.55f);
        Assert.False(light.enabled);
        Assert.Equal(1f, light.GetComponent<UIWidget>().alpha);
        Engine.Run(0.3f);
        Assert.True(light.enabled);
        Assert.InRange(light.GetComponent<UIWidget>().alpha, 0.3f, 0.5f);

        Build(() => Scenes.MenuBackdrop(new GameObject("MenuScene")));
        Engine.Find("MenuScene/backdrop/birds").GetComponent<texiaoMgr>().ganlv = 1;
        Engine.Frame();
        Assert.False(Engine.Find("MenuScene/backdrop/birds/flock").activeSelf);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void SnowButtonsSwitchTheSnowInTheMenu()
    {
        // A BonusTime of now with BonusCount 0 marks today's bonus as collected, so the daily
        // bonus panel does not cover the menu.
        string today = DateTimeOffset.UtcNow.ToUnixTimeSeconds().ToString();
        Run run = TestKit.Host(TestKit.Prefs("BonusCount", "0", "BonusTime", today), "wait 1", "show MenuScene/backdrop/snow", "gui Blizzard", "show MenuScene/backdrop/snow",
            "gui FluffySnow", "show MenuScene/backdrop/snow", "gui Close", "show MenuScene/backdrop/snow");

        // Each show prints "snow" followed by its active child, indented. After Blizzard it lists
        // Blizzard, after FluffySnow it lists FluffySnow, and after Close it lists bare "snow"
        // again.
        Assert.Equal("snow\nsnow\n  Blizzard\nsnow\n  FluffySnow\nsnow\n", run.Output);
        Assert.DoesNotContain("Exception", run.Log);
    }
}

[Collection("in-process")]
public class GameComponentsTests
{
    /* The game scene as the host builds it, on a level with wind. */
    static GameController Game()
    {
        // These statics and prefs are set before Host.Start so the game scene reads them on load.
        // Level 40 is the one the other tests rely on for non-zero wind.
        TestKit.FreshPrefs("firstOpen", "0");
        GameVar.gameMode = GameMode.Single;
        GameVar.levelSmall = 40;
        Host.Start();
        Engine.LoadScene(3);
        Engine.Run(0.5f);
        Host.Command("click GameScene/panelGameBegin/panel/BtOK");
        Engine.Run(0.5f);
        // Time.timeScale of 1 after OK confirms play is running, so later Run calls advance game
        // time normally.
        Assert.Equal(1f, Time.timeScale);
        return Engine.Find("GameScene").GetComponent<GameController>();
    }

    [Fact]
    public void CloudsDriftByTheWindSignsStandAtTheTargetLightmapIsSetAndTheEffectCameraFollows()
    {
        GameController game = Game();
        EffectCloud cloud = SceneManager.Instance().GetEffectCloud();
        Assert.NotEqual(0f, GameVar.airSpeed);
        Assert.Equal(GameVar.airSpeed, cloud.speed);
        float before = cloud.renderer.material.mainTextureOffset.x;
        Engine.Run(1f);
        // Worked numbers: the offset moves by 0.00008 × airSpeed per frame over 30 frames a
        // second. For airSpeed 2, a 1 s run lowers x by 0.0048, checked to five places.
        Assert.Equal(before - 0.00008f * 30 * GameVar.airSpeed, cloud.renderer.material.mainTextureOffset.x, 5);
        GameVar.levelSmall = 5;
        // Level 5 gives no wind, so after ResetAirSpeed the cloud's speed drops to exactly 0.
        game.ResetAirSpeed();
        Assert.Equal(0f, cloud.speed);

        Transform target = Engine.Find("Targets/target0").transform;
        // With the target at x -0.5 and z 25, sign 2 alone is shown, at (0.5, 0, 25). signs2[2] is
        // placed at the same spot.
        target.position = new Vector3(-0.5f, 1.66f, 25f);
        Engine.Frame();
        GameObject[] signs = signMgr._instance.signs;
        Assert.True(signs[2].activeSelf && !signs[0].activeSelf && !signs[1].activeSelf);
        Assert.Equal(new Vector3(0.5f, 0f, 25f), signs[2].transform.localPosition);
        Assert.Equal(signs[2].transform.localPosition, signMgr._instance.signs2[2].transform.localPosition);

        Assert.Same(SetLightMap._instance._lightmap, LightmapSettings.lightmaps[0].lightmapFar);
        Transform main = Engine.Find("CameraRig/MainCamera").transform;
        Assert.Equal(main.position, Engine.Find("CameraRig/effectCamera").transform.position);
        // The effect camera matches the main camera in both position and rotation after the frames
        // run.
        Assert.Equal(main.rotation.eulerAngles, Engine.Find("CameraRig/effectCamera").transform.rotation.eulerAngles);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void TestShotReplaysAtTheGunAndStopsEachSystemAtHalfItsDurationTestCubesAndHurtFade()
    {
        Game();
        TestShot shot = Engine.Find("Player/testShot").GetComponent<TestShot>();
        ParticleSystem smoke = shot.particle.transform.Find("smoke").GetComponent<ParticleSystem>();
        ParticleSystem flash = shot.particle.transform.Find("flash").GetComponent<ParticleSystem>();
        // Setting isFire takes effect on the next Frame. The particle root is then placed 0.7
        // units in front of gunPos along z, with both systems playing.
        shot.isFire = true;
        Engine.Frame();
        Assert.True(shot.particle.activeSelf && smoke.isPlaying && flash.isPlaying);
        Assert.Equal(shot.gunPos.position + new Vector3(0f, 0f, 0.7f), shot.particle.transform.position);
        Engine.Run(0.6f);
        // Flash has stopped by 0.6 s while smoke runs until somewhere between 0.6 s and 1.1 s.
        // This fits each stopping at half its own duration.
        Assert.True(smoke.isPlaying && !flash.isPlaying);
        Engine.Run(0.5f);
        Assert.False(smoke.isPlaying);
        // Firing again restarts smoke from close to time zero instead of letting it continue.
        shot.isFire = true;
        Engine.Frame();
        Assert.True(smoke.isPlaying && smoke.time < 0.1f);

        GameObject[] cubes = TestShoot.GetInstance().test_cube;
        // IsTargetLive returns the first cube still active. Deactivating cube 0 moves the answer
        // to cube 1.
        Assert.Same(cubes[0], TestShoot.GetInstance().IsTargetLive());
        cubes[0].SetActive(false);
        Assert.Same(cubes[1], TestShoot.GetInstance().IsTargetLive());

        HurtFadeController hurt = Engine.Find("GameScene/hurtFade").GetComponent<HurtFadeController>();
        Assert.Equal(0f, hurt.GetAlpha());
        Assert.All(hurt.hurtFadeSprites, s => Assert.False(s.enabled));
        // startHurt(40) switches the fade to increasing with maxAlpha 1.9, before any frame has
        // run.
        hurt.startHurt(40);
        Assert.True(hurt.isIncreasing);
        Assert.Equal(1.9f, hurt.maxAlpha, 4);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void StarBarFillsInStagesRingHitBlinksAndTargetsAreTakenNearestFirst()
    {
        Game();
        ProcessUIStarMgr stars = ProcessUIStarMgr.Instance;
        stars.SetStar();
        Engine.Run(0.5f);
        // Worked stages: one SetStar fills about 0.15 in 0.5 s and settles at exactly 0.3 by 1.1
        // s, pulsing star 0. The second fills to about 0.45 and stops that pulse, resetting star
        // 0's scale to one.
        Assert.InRange(stars.star_progress.fillAmount, 0.14f, 0.16f);
        Engine.Run(0.6f);
        Assert.Equal(0.3f, stars.star_progress.fillAmount);
        Assert.True(stars.starObj[0].GetComponent<TweenScale>().enabled);
        Assert.False(stars.starObj[1].GetComponent<TweenScale>().enabled);
        stars.SetStar();
        Engine.Run(0.5f);
        Assert.InRange(stars.star_progress.fillAmount, 0.44f, 0.46f);
        Assert.False(stars.starObj[0].GetComponent<TweenScale>().enabled);
        Assert.Equal(Vector3.one, stars.starObj[0].transform.localScale);

        GameObject[] rings = HitRoundNumFlash.Instance.human_big_rounds;
        Assert.All(rings, r => Assert.False(r.renderer.enabled));
        GameObject near = Engine.Find("Targets/target0");
        HitRoundNumFlash.Instance.SetRoundNumFlash(near.transform.Find("TargetCore").gameObject, 5);
        // Ring number 5 lights index 4, so ring numbers are one above their array index. No other
        // ring is lit.
        Assert.True(rings[4].renderer.enabled && !rings[3].renderer.enabled && !rings[9].renderer.enabled);
        // Blink timeline for ring 4: off at 0.5 s, on again at 0.75 s, and off at 1.5 s.
        Engine.Run(0.5f);
        Assert.False(rings[4].renderer.enabled);
        Engine.Run(0.25f);
        Assert.True(rings[4].renderer.enabled);
        Engine.Run(0.75f);
        Assert.False(rings[4].renderer.enabled);

        MultiTargetMgr targets = MultiTargetMgr.Instance;
        GameObject far = (GameObject)UnityEngine.Object.Instantiate(near);
        // the two farther ones are in the same whole metre: each still gets its own slot, in order
        far.transform.position = new Vector3(0f, 1.66f, 20.7f);
        GameObject middle = (GameObject)UnityEngine.Object.Instantiate(near);
        middle.transform.position = new Vector3(0f, 1.66f, 20.2f);
        near.transform.position = new Vector3(0f, 1.66f, 10f);
        // The array is deliberately out of order (far, near, middle). InitMultiTargets must sort
        // by distance, picking near at z 10 first, then middle at 20.2, then far at 20.7.
        targets.all_targets = new[] { far, near, middle };
        targets.InitMultiTargets();
        Assert.Same(near.transform, PlayerAiming.Instance().curTargetTransform);
        targets.DisableShootTarget(near.transform.Find("TargetCore").gameObject);
        Assert.Same(middle.transform, PlayerAiming.Instance().curTargetTransform);
        Assert.False(near.activeSelf);
        targets.DisableShootTarget(middle.transform.Find("TargetCore").gameObject);
        targets.DisableShootTarget(far.transform.Find("TargetCore").gameObject);
        // Once middle is gone, far is the last target. After its DisableShootTarget it is still
        // aimed at and still active, while middle is not.
        Assert.Same(far.transform, PlayerAiming.Instance().curTargetTransform);
        Assert.True(far.activeSelf && !middle.activeSelf);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void OnlineRewardCountsDownAndFliesItsCoins()
    {
        GameController game = Game();
        GameObject reward = Child(game.panelVSOnlineGameOver, "rewardBg");
        game.panelVSOnlineGameOver.gameObject.SetActive(true);
        reward.SetActive(true);
        Transform lose = Child(game.panelVSOnlineGameOver, "lose").transform;
        // Worked count: the label reads about 150 after 1 s, so the 300 counts down at roughly 150
        // per second. It shows " 0", with a leading space, by 2.1 s, and every coin clone is gone
        // by then.
        reward.GetComponent<CoinEffect>().Init(true, 300, 2.5f, false, lose, null, true, false);
        Func<Transform[]> coins = () => reward.GetComponentsInChildren<Transform>().Where(t => t.name == "coin(Clone)").ToArray();

        Engine.Run(0.5f);
        // Three or four coin clones exist after 0.5 s; the name check counts only clones, not the
        // template.
        Assert.InRange(coins().Length, 3, 4);
        Engine.Run(0.5f);
        Assert.InRange(int.Parse(reward.transform.Find("Label").GetComponent<UILabel>().text), 148, 152);
        Engine.Run(1.1f);
        Assert.Equal(" 0", reward.transform.Find("Label").GetComponent<UILabel>().text);
        Assert.Empty(coins());
        Assert.Empty(Engine.Errors);
    }

    /// <summary>
    /// Child throws if parent has no child with that name, because Find then returns null.
    /// </summary>
    static GameObject Child(Transform parent, string name)
    {
        return parent.Find(name).gameObject;
    }
}
