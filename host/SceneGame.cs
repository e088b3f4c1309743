/*
 * Builds scene 3, the shooting level, as one tree of objects whose components are linked by direct
 * field assignment. Game makes the player with one gun model per bow type, the target and the
 * balloon board on the scope's line, the camera rig, the backdrops and the sounds. It then builds
 * the interface, whose GameController is handed the player, target, equipment and panels. At its
 * end it calls VsOnlineUi, which adds the online match screens under the same interface root and
 * fills more GameController fields, then GameProps. Picture makes the named blank textures and
 * Head wires a head button to GameController.
 */
using UnityEngine;

public static partial class Scenes
{
    /*
     * Scene 3: the player with the guns, the target (under MultiTargetMgr), the camera rig, the
     * backdrops, and the interface with GameController, its panels and dialogs (closed). The
     * player stands at the origin looking along +z; the raised gun's scope sits at x 0.085, y 1.66,
     * and the target is laid out on that line (TargetSetPosition sets its distance, and that of
     * the balloon board of the reward and gift levels).
     */
    static void Game()
    {
        new GameObject("VersionManage").AddComponent<VersionManage>();
        new GameObject("InputManager").AddComponent<InputManager>();
        // the online match's lightmap, there before GameController starts an online level
        SetLightMap lightMap = new GameObject("LightMap").AddComponent<SetLightMap>();
        // A blank texture, so the lightmap field is already set when the scene starts.
        lightMap._lightmap = new Texture2D();

        // the player and the guns
        GameObject player = new GameObject("Player");
        // Kept in a local because it is wired three more times below: to the bullet, to the target
        // and to the two countdown sprites under the interface's scope.
        PlayerAiming aiming = player.AddComponent<PlayerAiming>();
        player.AddComponent<PlayerAnimation>();
        player.AddComponent<AimInfoMgr>();
        GameObject male = Child(player, "male");
        male.AddComponent<Animation>();
        // One equipment changer per body, male and female; both are handed to GameController
        // further down.
        PlayerChangeEquiptment maleEquipment = male.AddComponent<PlayerChangeEquiptment>();
        GameObject female = Child(player, "female");
        female.AddComponent<Animation>();
        PlayerChangeEquiptment femaleEquipment = female.AddComponent<PlayerChangeEquiptment>();
        GameObject guns = Child(player, "guns");
        guns.AddComponent<ShakeEffect>();
        // One model per bow type, Var.MAX_BOWTYPE_COUNT of them; the same array becomes
        // game.bowMaterials, so GameController's index into it is a bow type.
        GameObject[] gunModels = new GameObject[Var.MAX_BOWTYPE_COUNT];
        for (int i = 0; i < gunModels.Length; i++)
        {
            gunModels[i] = Child(guns, "gun" + i);
            GunInfoMgr gun = gunModels[i].AddComponent<GunInfoMgr>();
            gun.totalGun = Child(gunModels[i], "totalGun");
            // Every model gets the same world pose and the same sight offset, so changing one
            // number here moves all guns alike.
            gun.totalGun.transform.position = new Vector3(0.085f, 1.6f, 0.2f);
            gun.totalGun.transform.eulerAngles = new Vector3(15f, 25f, 0f);
            gun.animalGun = Child(gun.totalGun, "animalGun");
            gun.miaozhunxin = Child(gun.animalGun, "miaozhunxin");
            gun.miaozhunxin.transform.localPosition = new Vector3(0f, 0.06f, 0.25f);
            gun.gunCameraPosAdjust = new Vector3(0f, 0f, -0.15f);
            gun.gunEuler = Vector3.zero;
        }
        // One bullet object serves both PlayerAiming and CameraMove, and CameraMove finds the tail
        // by the name "tail", so renaming that child leaves arrowTailTransform empty.
        GameObject bullet = Child(player, "bullet");
        Child(bullet, "tail").AddComponent<Rotator>();
        aiming.arrowTransform = bullet.transform;
        Child(player, "shotEffects").AddComponent<ParticleManager>();

        // the target on the scope's line
        GameObject targets = new GameObject("Targets");
        MultiTargetMgr multiTargets = targets.AddComponent<MultiTargetMgr>();
        TargetSetPosition targetSetPosition = targets.AddComponent<TargetSetPosition>();
        targets.AddComponent<AddNewTarget>();
        GameObject target = Child(targets, "target0");
        // Set in world space on the scope's line (x 0.085, y 1.66) at z 10, the distance the scene
        // starts with before TargetSetPosition moves it.
        target.transform.position = new Vector3(0.085f, 1.66f, 10f);
        target.AddComponent<PlayerSetForzenTime>();
        Child(target, "TargetCore");
        Child(target, "tutorialCenter");
        Child(target, "miaozhunjiaocheng");
        HitRoundNumFlash rings = Child(target, "rings").AddComponent<HitRoundNumFlash>();
        // Ten ring objects, named ring1 to ring10, so index i holds ring i + 1
        // (human_big_rounds[0] is ring1); all start with their renderer off.
        rings.human_big_rounds = new GameObject[10];
        for (int i = 0; i < rings.human_big_rounds.Length; i++)
        {
            rings.human_big_rounds[i] = Child(rings.gameObject, "ring" + (i + 1));
            rings.human_big_rounds[i].AddComponent<Renderer>().enabled = false;
        }
        // The only entry in all_targets; the same transform is handed to TargetSetPosition,
        // PlayerAiming, CameraMove and GameController, so all four follow this one object.
        multiTargets.all_targets = new GameObject[] { target };
        targetSetPosition.target = target.transform;
        aiming.curTargetTransform = target.transform;

        // the balloon board of the reward and gift levels, its middle row on the scope's line
        GameObject board = new GameObject("Balloons");
        // Same x and z 10 as the target, with the board's origin 1.2 below the target's height of
        // 1.66.
        board.transform.position = new Vector3(0.085f, 0.46f, 10f);
        BalloonPatternManager pattern = Child(board, "pattern").AddComponent<BalloonPatternManager>();
        // The table and the three balloons go through Engine.Asset as prefabs, as the placeholder
        // models of the level screen do.
        pattern.table = Engine.Asset(new GameObject("table"));
        pattern.balloonPrefabs = new GameObject[3];
        for (int i = 0; i < pattern.balloonPrefabs.Length; i++)
        {
            // Each balloon kind, balloon0 to balloon2, carries BalloonEffect on its root and
            // DestroyByContract on its body child.
            GameObject balloon = new GameObject("balloon" + i);
            balloon.AddComponent<BalloonEffect>();
            Child(balloon, "body").AddComponent<DestroyByContract>();
            pattern.balloonPrefabs[i] = Engine.Asset(balloon);
        }
        targetSetPosition.balloonPatternManager = pattern;

        // the camera rig: the main camera with CameraMove and its motion blur
        GameObject rig = new GameObject("CameraRig");
        GameObject mainCamera = Child(rig, "MainCamera");
        // Unity's Camera.main returns the camera tagged MainCamera, so code that asks for it gets
        // this camera.
        mainCamera.tag = "MainCamera";
        Camera camera = mainCamera.AddComponent<Camera>();
        mainCamera.AddComponent<MotionBlur>();
        CameraMove cameraMove = mainCamera.AddComponent<CameraMove>();
        cameraMove.mCamera = camera;
        cameraMove.cameraParent = rig.transform;
        // The fake, blur and show cameras are siblings of the main camera under the rig, which is
        // also CameraMove's parent transform.
        cameraMove.fakeCamera = Child(rig, "fakeCamera").transform;
        cameraMove.blurCamera = Child(rig, "blurCamera").AddComponent<Camera>();
        cameraMove.showCameraPos = Child(rig, "showCameraPos").transform;
        cameraMove.showCameraPos.position = new Vector3(1.5f, 2.2f, 1f);
        cameraMove.arrowTransform = bullet.transform;
        cameraMove.arrowTailTransform = bullet.transform.Find("tail");
        cameraMove.targetTransform = target.transform;
        // Each curve runs from a starting speed up to 1: curve 0 from 0.2 and curve 1 from 0.3
        // over a time of 1, while curve 2 rises from 0 and already reaches 1 at time 0.3.
        cameraMove.gameSpeedCurve0 = new AnimationCurve(new Keyframe(0f, 0.2f), new Keyframe(1f, 1f));
        cameraMove.gameSpeedCurve1 = new AnimationCurve(new Keyframe(0f, 0.3f), new Keyframe(1f, 1f));
        cameraMove.gameSpeedCurve2 = new AnimationCurve(new Keyframe(0f, 0f), new Keyframe(0.3f, 1f));

        // the backdrops
        GameObject environments = Environments();
        signMgr signs = Child(environments, "signs").AddComponent<signMgr>();
        // Both arrays are sized for three signs; their entries are not set here.
        signs.signs = new GameObject[3];
        signs.signs2 = new GameObject[3];

        SoundManager sound = new GameObject("Sounds").AddComponent<SoundManager>();
        // Eight sound ids, with the audioSources array given the same length so each id has a
        // source at the same index.
        sound.soundIds = new[] { SoundIds.SOUND_BUTTON, SoundIds.SOUND_LAGONG, SoundIds.SOUND_SHOOT, SoundIds.SOUND_TARGET,
            SoundIds.SOUND_MISS, SoundIds.SOUND_WIN, SoundIds.SOUND_LOSE, SoundIds.SOUND_BALLOON };
        sound.audioSources = new AudioSource[sound.soundIds.Length];

        // the interface
        GameObject ui = new GameObject("GameScene");
        GameObject uiCamera = Child(ui, "Camera");
        uiCamera.AddComponent<Camera>().orthographic = true;
        uiCamera.AddComponent<UICamera>();
        // GameController sits on the interface root; the assignments that follow hand it every
        // object it drives.
        GameController game = ui.AddComponent<GameController>();
        game.playerTransform = player.transform;
        game.targetTransform = target.transform;
        game.playerChangeEquipmentMale = maleEquipment;
        game.playerChangeEquipmentFemale = femaleEquipment;
        game.bowMaterials = gunModels;
        // The path makes crossHair under a scope object, the same scope that holds the two
        // countdown sprites read next.
        game.crossHairPos = Child(ui, "scope/crossHair").transform;
        aiming.spriteTimeCountingDown_add = Child(ui, "scope/spriteTimeCountingDown_add").GetComponent<UISprite>();
        aiming.spriteTimeCountingDownVs_add = Child(ui, "scope/spriteTimeCountingDownVs_add").GetComponent<UISprite>();

        // Seven dialogs that get a dismiss listener, each then closed.
        foreach (string dialog in new[] { "panelGameBegin", "panelBuyCoins", "panelGameOver", "panelGamePaused", "panelGameOverVS",
            "dialogWarning", "panelRate" })
        {
            GameObject panel = Child(ui, dialog);
            panel.AddComponent<DialogDismissListener>();
            panel.SetActive(false);
        }
        // Nine panels closed with no listener; panelRight is among them, so the item buttons built
        // under it start hidden.
        foreach (string closed in new[] { "panelPurchase", "panelVSTurn", "panelVSTurnOnline", "dialogWarningPvp", "coinNotEnough",
            "panelRight", "textTips", "panelTutorial", "effectShadow" })
        {
            Child(ui, closed).SetActive(false);
        }
        // These two were closed in the loop above; SelfDismiss is added to them while they are
        // inactive.
        Child(ui, "panelVSTurn").AddComponent<SelfDismiss>();
        Child(ui, "panelVSTurnOnline").AddComponent<SelfDismiss>();
        // Made and closed here because VsOnlineUi reads this DialogProfile back, so it has to
        // exist before that call.
        GameObject profile = Child(ui, "dialogProfile");
        profile.AddComponent<DialogProfile>();
        profile.SetActive(false);

        game.textGameBeginTip = new UILabel[3];
        game.textGameBeginCount = new UILabel[3];
        for (int i = 0; i < 3; i++)
        {
            // For i = 1 the tip is panelGameBegin/panel/tasks/task1 and its count is that object's
            // Label child, all under the begin panel closed above.
            game.textGameBeginTip[i] = Child(ui, "panelGameBegin/panel/tasks/task" + i).GetComponent<UILabel>();
            game.textGameBeginCount[i] = Child(ui, "panelGameBegin/panel/tasks/task" + i + "/Label").GetComponent<UILabel>();
        }

        // the item buttons (no wind, zoom) and the item shop
        game.buttonStabiliser = Child(ui, "panelRight/buttonStabiliser");
        game.no_wind_count = Child(ui, "panelRight/buttonStabiliser/count");
        game.buttonNavigator = Child(ui, "panelRight/buttonNavigator");
        game.zoom_count = Child(ui, "panelRight/buttonNavigator/count");
        GameObject shop = Child(ui, "dialogWarningShop");
        // Eight shop items: 0 to 3 feed the no-wind labels and 4 to 7 the zoom labels at i - 4, so
        // item 5 fills label_zoom_num[1] and label_zoom_price[1].
        game.items = new GameObject[8];
        game.iteam_bg = new GameObject[8];
        game.label_no_win_num = new UILabel[4];
        game.label_no_win_price = new UILabel[4];
        game.label_zoom_num = new UILabel[4];
        game.label_zoom_price = new UILabel[4];
        for (int i = 0; i < 8; i++)
        {
            GameObject item = Child(shop, "panel/item" + i);
            game.items[i] = item;
            game.iteam_bg[i] = Child(item, "bg");
            UILabel count = Child(item, "num").GetComponent<UILabel>();
            UILabel price = Child(item, "price").GetComponent<UILabel>();
            if (i < 4)
            {
                game.label_no_win_num[i] = count;
                game.label_no_win_price[i] = price;
            }
            else
            {
                game.label_zoom_num[i - 4] = count;
                game.label_zoom_price[i - 4] = price;
            }
        }
        game.label_cur_info = Child(shop, "panel/info").GetComponent<UILabel>();
        game.label_cur_price = Child(shop, "panel/price").GetComponent<UILabel>();
        game.btn_item_pay = Child(shop, "panel/Pay");

        ProcessUIStarMgr stars = Child(ui, "panelGameUpper/stars").AddComponent<ProcessUIStarMgr>();
        // Three star slots; their entries are not set here.
        stars.starObj = new GameObject[3];
        // the banner of a task met fades out, then shows the next task met or hides
        TweenAlpha starFade = Child(ui, "panelShowStarEffect").GetComponent<TweenAlpha>();
        // Fading to 0 before the finish callback is added; that callback is what brings up the
        // next star or hides the banner.
        starFade.to = 0f;
        starFade.AddOnFinished(game.ShowNextStar);

        // the ready dialog before a level reached by Next
        DialogReady dialogReady = ReadyDialog(ui, "DialogReady");
        dialogReady.pageIngame = true;
        dialogReady.gamecontrol = game;
        game.DialogReady = dialogReady;
        // These two run last, after every GameController field above is set.
        VsOnlineUi(ui, game);
        GameProps(player, mainCamera, ui);
    }

    /*
     * The online match's interface: the turn banner (round number, whose turn), the exit button
     * and its warning, the two heads that open the profile dialog, the score board (a row each:
     * name, five rounds, total), the game over (result, self and opponent, reward, buttons) and
     * the rematch question. The turn and result pictures are blank, named after what they show.
     */
    static void VsOnlineUi(GameObject ui, GameController game)
    {
        // Order matters to the index: turns are yours, the opponent's, the last round; results are
        // win, lose, draw.
        game.turnTexture = new[] { Picture("yourTurn"), Picture("opponentTurn"), Picture("lastRound") };
        game.resultTexture = new[] { Picture("win"), Picture("lose"), Picture("draw") };
        Child(ui, "panelVSTurnOnline/Label").GetComponent<UILabel>();
        Child(ui, "panelVSTurnOnline/turn").GetComponent<UITexture>();

        GameObject upper = Child(ui, "uiUpperVSOnline");
        Child(upper, "BtExit").GetComponent<UIButton>();
        game.buttonPlayerMine = Child(upper, "headMine");
        game.buttonPlayerOppo = Child(upper, "headOppo");
        // Both heads report to GameController, told apart only by their button id.
        Head(game.buttonPlayerMine, ButtonIds.BUTTON_HEAD_MINE, game);
        Head(game.buttonPlayerOppo, ButtonIds.BUTTON_HEAD_OPPO, game);
        GameObject pvpWarning = Child(ui, "dialogWarningPvp");
        // The only fixed text of the leave warning; its OK and two close buttons follow.
        Child(pvpWarning, "panel/content").GetComponent<UILabel>().text = "Leave the match? The entry fee is lost.";
        foreach (string button in new[] { "panel/BtOK", "panel/BtClose", "BtClose" })
        {
            Child(pvpWarning, button).GetComponent<UIButton>();
        }

        // Reads the DialogProfile that Game added, then fills in its head, level and name.
        DialogProfile profile = Child(ui, "dialogProfile").GetComponent<DialogProfile>();
        profile.head = Child(profile.gameObject, "head").GetComponent<UISprite>();
        profile.textLevel = Child(profile.gameObject, "level").GetComponent<UILabel>();
        profile.textName = Child(profile.gameObject, "name").GetComponent<UILabel>();

        game.buttonScoreBoard = Child(ui, "buttonScoreBoard");
        game.buttonScoreBoard.GetComponent<UIButton>();
        game.panelScoreBoard = Child(ui, "panelScoreBoard");
        Child(game.panelScoreBoard, "hide").GetComponent<UIButton>();
        // Two rows of seven cells, fourteen labels, at paths such as row1/score3.
        for (int row = 0; row < 2; row++)
        {
            foreach (string cell in new[] { "name", "score0", "score1", "score2", "score3", "score4", "total" })
            {
                Child(game.panelScoreBoard, "row" + row + "/" + cell).GetComponent<UILabel>();
            }
        }

        GameObject over = Child(ui, "panelVSOnlineGameOver");
        over.GetComponent<UIButton>();
        Child(over, "result").GetComponent<UITexture>();
        Child(over, "level").GetComponent<UILabel>();
        Child(over, "name").GetComponent<UILabel>();
        Child(over, "head").GetComponent<UISprite>();
        foreach (string title in new[] { "win", "lose", "draw" })
        {
            // Each title is shown in capitals, so "draw" reads DRAW.
            Child(over, title).GetComponent<UILabel>().text = title.ToUpper();
        }
        foreach (string effect in new[] { "effectCoin", "effectExpr" })
        {
            Child(over, effect).GetComponent<UILabel>();
            Child(over, effect).GetComponent<TweenPosition>();
            Child(over, effect).GetComponent<TweenAlpha>();
            Child(over, effect).GetComponent<TweenScale>();
        }
        Child(over, "oppo/level").GetComponent<UILabel>();
        Child(over, "oppo/name").GetComponent<UILabel>();
        Child(over, "oppo/player/head").GetComponent<UISprite>();
        Child(over, "rewardBg/Label").GetComponent<UILabel>();
        Child(over, "rewardBg").GetComponent<TweenScale>();
        foreach (string button in new[] { "btRematch", "btBack", "btShop", "btCoin" })
        {
            Child(over, button).GetComponent<UIButton>();
        }
        // The rematch button grows to full size, scale 1 on every axis.
        Child(over, "btRematch").GetComponent<TweenScale>().to = Vector3.one;
        Child(over, "btRematch").GetComponent<TweenAlpha>();
        Child(over, "btCoin/Label").GetComponent<UILabel>();
        // GameController keeps the transforms of the game-over and rematch panels, not their
        // GameObjects.
        game.panelVSOnlineGameOver = over.transform;

        GameObject rematch = Child(ui, "panelVSOnlineRematch");
        Child(rematch, "panel/bar/TextScore").GetComponent<UILabel>();
        Child(rematch, "panel/BtOK").GetComponent<UIButton>();
        Child(rematch, "panel/BtClose").GetComponent<UIButton>();
        game.panelVSOnlineRematch = rematch.transform;
    }

    /* A blank picture named after what it shows. */
    static Texture2D Picture(string name)
    {
        // The name is what Host's show prints in braces for a texture widget, such as {yourTurn}.
        Texture2D picture = new Texture2D();
        picture.name = name;
        return picture;
    }

    /* A head of the online match's upper bar: a button that opens that player's profile. */
    static void Head(GameObject head, ButtonIds id, GameController game)
    {
        // The listener takes the head's own UIButton and passes the id as an int to
        // GameController, so a click on this head reaches GameController with that id.
        ButtonClickListener listener = head.AddComponent<ButtonClickListener>();
        listener.button = head.GetComponent<UIButton>();
        listener.buttonId = (int)id;
        listener.buttonClickListener = game;
    }
}
