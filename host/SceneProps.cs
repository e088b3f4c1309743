using UnityEngine;

public static partial class Scenes
{
    /* SceneManager with the five backdrops, each with its cloud and its props. */
    static GameObject Environments()
    {
        GameObject environments = new GameObject("SceneManager");
        SceneManager sceneManager = environments.AddComponent<SceneManager>();
        sceneManager.scenes = new GameObject[Var.MAX_SCENE_COUNT];
        for (int i = 0; i < Var.MAX_SCENE_COUNT; i++)
        {
            sceneManager.scenes[i] = Child(environments, "scene" + i);
            Child(sceneManager.scenes[i], "clouds").AddComponent<EffectCloud>();
            EnvironmentProps(sceneManager.scenes[i], i);
        }
        return environments;
    }

    /*
     * The props of one backdrop under SceneManager: every backdrop has its static part (batched)
     * and its detail (hidden on weak devices); then, by backdrop, the falling ball, the balloons
     * sent along their paths one after another, the birds flying their paths at random speeds,
     * and a balloon drifting low that never sinks below y 2.
     */
    public static void EnvironmentProps(GameObject environment, int index)
    {
        Child(environment, "static").AddComponent<CombineStatic>();
        Child(environment, "detail").AddComponent<DisableByMemory>();
        switch (index)
        {
            case 0:
                GameObject balls = Child(environment, "balls");
                BallMgr ballMgr = balls.AddComponent<BallMgr>();
                ballMgr.ballObj = Child(balls, "ball");
                ballMgr.ballObj.transform.localPosition = new Vector3(-6f, 4f, 30f);
                ballMgr.ballObj.AddComponent<Rigidbody>().useGravity = false;
                break;
            case 1:
                BalloonMgr balloons = Child(environment, "balloons").AddComponent<BalloonMgr>();
                balloons.all_balloon_path = new PathLogic[3];
                for (int i = 0; i < 3; i++)
                {
                    balloons.all_balloon_path[i] = Path(balloons.gameObject, "path" + i, new Vector3(-10f + 8f * i, 3f, 40f));
                }
                break;
            case 2:
                GameObject birds = Child(environment, "birds");
                BalloonSpeedMgr speeds = birds.AddComponent<BalloonSpeedMgr>();
                speeds.all_obj = new GameObject[] { Path(birds, "path0", new Vector3(-8f, 8f, 50f)).gameObject,
                    Path(birds, "path1", new Vector3(6f, 10f, 60f)).gameObject, Child(birds, "perched") };
                speeds.spdMin = 0.5f;
                speeds.spdMax = 1.5f;
                break;
            case 3:
                GameObject balloon = Child(environment, "balloon");
                balloon.transform.position = new Vector3(8f, 1f, 60f);
                balloon.AddComponent<BalloonEffect1>();
                balloon.AddComponent<CheckBelow>();
                break;
        }
    }

    /* A path of four points around start (point 0 is the start, never a destination) with its object on it. */
    static PathLogic Path(GameObject parent, string name, Vector3 start)
    {
        PathLogic path = Child(parent, name).AddComponent<PathLogic>();
        path.targetObj = Child(path.gameObject, "target");
        path.targetObj.transform.localPosition = start;
        Vector3[] offsets = { Vector3.zero, new Vector3(4f, 1f, 0f), new Vector3(4f, 3f, 2f), new Vector3(0f, 2f, 2f) };
        path.all_path_points = new GameObject[offsets.Length];
        for (int i = 0; i < offsets.Length; i++)
        {
            path.all_path_points[i] = Child(path.gameObject, "point" + i);
            path.all_path_points[i].transform.localPosition = start + offsets[i];
        }
        return path;
    }

    /*
     * The menu's 3D backdrop: its lightmap, the swaying camera with the viewport camera framed by
     * two markers it carries, the turning sky camera, the pulsing light, the Christmas decoration,
     * the snow with its on-screen switches, the walking Christmas man (outside SceneManager's
     * backdrops, whose showing would undo his hiding) and the birds that show now and then.
     */
    public static void MenuBackdrop(GameObject root)
    {
        GameObject backdrop = Child(root, "backdrop");
        Resources.Register("LightmapFar-0", new Texture2D());
        backdrop.AddComponent<LightingMappingAdd>();

        GameObject camera = Child(backdrop, "camera");
        camera.AddComponent<Camera>();
        CameraRandomRotate sway = camera.AddComponent<CameraRandomRotate>();
        sway.initPosition = new Vector3(0f, 2.5f, -10f);
        sway.initAngles = new Vector3(5f, 0f, 0f);
        sway.speedX = 0.005f;
        sway.speedAngle = 0.02f;
        UIViewport viewport = Child(backdrop, "viewport").AddComponent<UIViewport>();
        viewport.sourceCamera = camera.GetComponent<Camera>();
        viewport.topLeft = Child(camera, "topLeft").transform;
        viewport.topLeft.localPosition = new Vector3(-2f, 1f, 5f);
        viewport.bottomRight = Child(camera, "bottomRight").transform;
        viewport.bottomRight.localPosition = new Vector3(2f, -1f, 5f);
        viewport.fullSize = 1f;

        Child(backdrop, "sky").AddComponent<CameraRotator>();
        LightTween(Child(backdrop, "light"));
        Child(backdrop, "christmasTree").AddComponent<FestivalShow>().FESTIVAL_TYPE = Festivals.Christmas;
        Child(backdrop, "snow").AddComponent<Snow>();
        ChristmasMan man = Child(backdrop, "christmasMan").AddComponent<ChristmasMan>();
        man.startPos = new Vector3(-12f, 0f, 35f);
        man.endPos = new Vector3(12f, 0f, 35f);
        man.timeDelay = 1f;
        man.speed = 0.1f;
        texiaoMgr birds = Child(backdrop, "birds").AddComponent<texiaoMgr>();
        birds.obj = Child(birds.gameObject, "flock");
        birds.ganlv = 5;
    }

    /* A light that brightens as it rises, replayed by LightTweenManager each time its tweens end. */
    public static void LightTween(GameObject light)
    {
        light.AddComponent<UISprite>();
        TweenAlpha alpha = light.AddComponent<TweenAlpha>();
        alpha.from = 0.3f;
        alpha.to = 1f;
        TweenPosition position = light.AddComponent<TweenPosition>();
        position.to = new Vector3(0f, 10f, 0f);
        alpha.onFinished.Add(new EventDelegate(light.AddComponent<LightTweenManager>(), "OnFinish"));
    }

    /* The counting reward with the coins that fly to or from it. */
    public static void CoinReward(GameObject reward)
    {
        GameObject coin = Engine.Asset(new GameObject("coin"));
        coin.AddComponent<UISprite>().spriteName = "coin";
        coin.AddComponent<TweenPosition>().enabled = false;
        coin.AddComponent<TweenAlpha>().enabled = false;
        CoinEffect effect = reward.AddComponent<CoinEffect>();
        effect.coinPrefab = coin;
    }

    /*
     * The game scene's own pieces: the hurt overlay, the reward of
     * the online game over, the effects' rig that follows the main camera, the test shot effect
     * at the first gun and the test cubes.
     */
    public static void GameProps(GameObject player, GameObject mainCamera, GameObject ui)
    {
        HurtFadeController hurt = Child(ui, "hurtFade").AddComponent<HurtFadeController>();
        hurt.hurtFadeSprites = new UISprite[2];
        CoinReward(Child(ui, "panelVSOnlineGameOver/rewardBg"));

        Child(mainCamera.transform.parent.gameObject, "effectCamera").AddComponent<CameraFollow>().follower = mainCamera.transform;

        TestShot shot = Child(player, "testShot").AddComponent<TestShot>();
        shot.gunPos = player.transform.Find("guns/gun0/totalGun");
        shot.particle = Child(shot.gameObject, "particle");
        Child(shot.particle, "smoke").AddComponent<ParticleSystem>().duration = 2f;
        Child(shot.particle, "flash").AddComponent<ParticleSystem>().duration = 1f;
        shot.particle.SetActive(false);

        TestShoot cubes = Child(player, "testCubes").AddComponent<TestShoot>();
        cubes.test_cube = new GameObject[3];
        for (int i = 0; i < 3; i++)
        {
            cubes.test_cube[i] = Child(cubes.gameObject, "cube" + i);
            cubes.test_cube[i].transform.localPosition = new Vector3(2f * i - 2f, 1.5f, 15f);
        }
    }
}
