using UnityEngine;

public static partial class Scenes
{
    /* Scene 2: the level screen. LevelScene with its header buttons and panels: the 150-level grid
       (LevelSmallManager), the stage list (LevelBigManager, never shown in this build), the shop
       (ShopScene, its models and EquipManager containers), the purchase panel, the warning, the
       not-enough-coins prompt, the ready dialog, the achievements and the online-versus panel with
       its matching screen. Dialogs and the panels LevelScene opens start closed. */
    static void Levels()
    {
        Version();
        Resources.Register("index", Engine.Asset(Sprite(new GameObject("index"), "index")));

        GameObject root = new GameObject("LevelScene");
        LevelScene scene = root.AddComponent<LevelScene>();

        SoundManager sound = Child(root, "sounds").AddComponent<SoundManager>();
        sound.soundIds = new[] { SoundIds.SOUND_BUTTON, SoundIds.SOUND_CHANGE, SoundIds.SOUND_EQUIP };
        sound.audioSources = new AudioSource[3];

        GameObject coinNot = Child(root, "coin_not");
        Label(Child(coinNot, "text"), "Not enough coins!");
        scene.buttonGoShop = Child(coinNot, "buttonGoShop").GetComponent<UIButton>();
        scene.buttonClose = Child(coinNot, "buttonClose").GetComponent<UIButton>();
        coinNot.SetActive(false);

        GameObject warning = Child(root, "dialogWarning");
        scene.dialogWarningContent = Child(warning, "panel/content").GetComponent<UILabel>();
        Child(warning, "panel/BtOK");
        Child(warning, "panel/BtClose");
        warning.SetActive(false);

        Child(root, "panelPurchase").SetActive(false);
        Child(root, "playerInfo").SetActive(false);
        TweenScale pulse = Child(root, "btAchivements").GetComponent<TweenScale>();
        pulse.to = new Vector3(1.2f, 1.2f, 1f);
        pulse.style = UITweener.Style.PingPong;
        pulse.enabled = false;

        LevelGrid(root);
        StageList(root);
        ReadyDialog(root, "dialogReady");
        Shop(root, scene);
        Achievements(root, "dialogAchievements");
        VsOnline(root);
    }

    /* This build's prefab sets: 5 rifles, and the 5 scopes as the game, the menu and the shop show them. */
    static VersionManage Version()
    {
        VersionManage version = new GameObject("VersionManage").AddComponent<VersionManage>();
        version.showGun = Models("gun", 5);
        version.miaoZhunJing = Models("scope", 5);
        version.menuMiaoZhunJing = Models("menuScope", 5);
        version.shoMiaoZhunJing = Models("showScope", 5);
        return version;
    }

    /* Blank placeholder models, name0 to name(count-1), as prefabs. */
    static GameObject[] Models(string name, int count)
    {
        GameObject[] models = new GameObject[count];
        for (int i = 0; i < count; i++)
        {
            models[i] = Engine.Asset(new GameObject(name + i));
        }
        return models;
    }

    static GameObject Sprite(GameObject go, string spriteName)
    {
        go.GetComponent<UISprite>().spriteName = spriteName;
        return go;
    }

    static GameObject Label(GameObject go, string text)
    {
        go.GetComponent<UILabel>().text = text;
        return go;
    }

    /* The 150 levels, level1 to level150, each an item with ItemClicker, and the lines between them. */
    static void LevelGrid(GameObject root)
    {
        GameObject grid = Child(root, "levelSmall");
        LevelSmallManager manager = grid.AddComponent<LevelSmallManager>();
        manager.scrollView = grid.GetComponent<UIScrollView>();
        manager.smallLevels = new GameObject[150];
        manager.lines = new GameObject[149];
        for (int i = 0; i < manager.smallLevels.Length; i++)
        {
            GameObject item = Child(grid, "level" + (i + 1));
            item.AddComponent<ItemClicker>();
            Sprite(Child(item, "lock"), "lock");
            Sprite(Child(item, "cup/Sprite"), "cuplight");
            manager.smallLevels[i] = item;
        }
        for (int i = 0; i < manager.lines.Length; i++)
        {
            manager.lines[i] = Child(grid, "line" + i);
            Sprite(Child(manager.lines[i], "activeline"), "line");
        }
    }

    /* The five stages, stage1 to stage5. */
    static void StageList(GameObject root)
    {
        GameObject list = Child(root, "levelBig");
        list.GetComponent<UIScrollView>();
        LevelBigManager manager = list.AddComponent<LevelBigManager>();
        manager.stages = new GameObject[Var.MAX_LEVEL_BIG_COUNT];
        for (int i = 0; i < manager.stages.Length; i++)
        {
            manager.stages[i] = Child(list, "stage" + (i + 1));
            manager.stages[i].AddComponent<ItemClicker>();
            Sprite(Child(manager.stages[i], "lock"), "lock");
        }
    }

    /* A ready dialog (of the level grid, or of the game after Next): the trial bullet (10 bullets),
       its stability and the finger. */
    static DialogReady ReadyDialog(GameObject root, string name)
    {
        GameObject dialog = Child(root, name);
        DialogReady ready = dialog.AddComponent<DialogReady>();
        ready.ReadyArrow = Bullets(Child(dialog, "ReadyArrow"));
        ready.property_text = Child(dialog, "property/text").GetComponent<UILabel>();
        Sprite(Child(dialog, "finger"), "finger");
        foreach (string hidden in new[] { "ReadyArrow", "property", "paticle", "finger", "ads" })
        {
            Child(dialog, hidden).SetActive(false);
        }
        dialog.SetActive(false);
        return ready;
    }

    /* A model changer over the 10 bullets. */
    static ArrowTypeChanger Bullets(GameObject go)
    {
        ArrowTypeChanger changer = go.AddComponent<ArrowTypeChanger>();
        changer.isArrow = true;
        changer.arrows = Models("bullet", Var.MAX_ARROWTYPE_COUNT);
        return changer;
    }

    /* The shop: panelShop holds the models, panelShopUI the tabs, buttons and the four containers. */
    static void Shop(GameObject root, LevelScene scene)
    {
        GameObject models = Child(root, "panelShop");
        GameObject ui = Child(root, "panelShopUI");
        ShopScene shop = ui.AddComponent<ShopScene>();

        shop.shopBowChanger = Child(models, "bow").AddComponent<ArrowTypeChanger>();
        shop.shopBowChanger.isBow = true;
        shop.shopArrowChanger = Bullets(Child(models, "bullet"));
        shop.shopMiaoZhunJing = Child(models, "scope").AddComponent<ArrowTypeChanger>();
        shop.shopMiaoZhunJing.isMiaoZhunJing = true;
        shop.shopCharacterChanger = Child(models, "character").AddComponent<ArrowTypeChanger>();
        shop.shopCharacterChanger.isArrow = true;
        shop.shopCharacterChanger.arrows = Models("character", Var.characterPrices.Length);
        foreach (GameObject character in shop.shopCharacterChanger.arrows)
        {
            character.AddComponent<LoopAnimation>();
            character.AddComponent<PlayerPartHider>().parts = new[] { Child(character, "rifle") };
        }

        string[] tabs = { "BOW", "BULLET", "SCOPE", "CHARACTER" };
        shop.buttonHeaders = new GameObject[tabs.Length];
        for (int i = 0; i < tabs.Length; i++)
        {
            shop.buttonHeaders[i] = Child(ui, "tab" + i);
            Label(Child(shop.buttonHeaders[i], "label"), tabs[i]);
        }
        shop.buttonLeftAndRights = new GameObject[8];
        shop.uiBowContrainer = Container(ui, "uiBowContainer", 0, Var.bowPrices.Length, shop.buttonLeftAndRights, 0);
        shop.uiArrowContainer = Container(ui, "uiArrowContainer", 1, 5, shop.buttonLeftAndRights, 2);
        shop.uiPartContainer = Container(ui, "uiPartContainer", 2, Var.miaoZhunJingPrices.Length, shop.buttonLeftAndRights, 4);
        shop.uiCharacterContainer = Container(ui, "uiCharacterContainer", 3, Var.characterPrices.Length, shop.buttonLeftAndRights, 6);

        shop.textBuyCoins = Child(ui, "buttonBuy/coins").GetComponent<UILabel>();
        Label(Child(ui, "buttonBuy/label"), "BUY");
        Child(ui, "buttonEquip/label").GetComponent<UILabel>();
        Child(ui, "textInfo").GetComponent<UILabel>();
        shop.textUpgradeCoin = Child(ui, "panelUpgrade/textUpgradeCoin").GetComponent<UILabel>();
        shop.buttonUpgradeOK = Child(ui, "panelUpgrade/buttonUpgradeOK");
        shop.buttonUpgradeCancel = Child(ui, "panelUpgrade/buttonUpgradeCancel");
        Child(ui, "panelUpgrade").SetActive(false);
        shop.particleGameObject = Child(models, "particle");
        shop.arrowPackageLevelText = Child(ui, "uiPartContainer/arrowPackageLevelText").GetComponent<UILabel>();
        scene.panelShopUI = ui.GetComponent<UIWidget>();
    }

    /* One tab's container: name, stat dots (one per item), the two bars, the two stat values and
       its left and right buttons, stored at buttons[first] and buttons[first + 1]. */
    static UIWidget Container(GameObject ui, string name, int type, int items, GameObject[] buttons, int first)
    {
        GameObject container = Child(ui, name);
        EquipManager equip = container.AddComponent<EquipManager>();
        equip.equipType = type;
        equip.text = Child(container, "name").GetComponent<UILabel>();
        equip.actionText = equip.text.GetComponent<TweenAlpha>();
        equip.sprites = new UISprite[items];
        for (int i = 0; i < items; i++)
        {
            equip.sprites[i] = Child(container, "dots/dot" + i).GetComponent<UISprite>();
        }
        equip.progressSprite = new UISprite[2];
        equip.label_quipData = new UILabel[2];
        for (int i = 0; i < 2; i++)
        {
            equip.progressSprite[i] = Sprite(Child(container, "bar" + i), "bar").GetComponent<UISprite>();
            equip.label_quipData[i] = Child(container, "data" + i + "/value").GetComponent<UILabel>();
        }
        buttons[first] = Child(container, "buttonLeft");
        buttons[first + 1] = Child(container, "buttonRight");
        return container.GetComponent<UIWidget>();
    }

    /* The achievements dialog (scene 2's and the menu's) and its row: what to do, progress, bar,
       award and the collect button. */
    static void Achievements(GameObject root, string name)
    {
        GameObject dialog = Child(root, name);
        DialogAchievements achievements = dialog.AddComponent<DialogAchievements>();
        GameObject row = Engine.Asset(new GameObject("task"));
        foreach (string label in new[] { "name", "progress", "award" })
        {
            Child(row, label).GetComponent<UILabel>();
        }
        Sprite(Child(row, "bar"), "bar");
        Child(row, "btCollect/label").GetComponent<UILabel>();
        achievements.itemPrefab = row;
        dialog.SetActive(false);
    }

    /* The online-versus panel: the five stages, stage1 to stage5 (fee, reward, the bull's-eye
       mark and the selected mark), and the matching screen: the player, the rolling icon, the
       opponent with its own fade, the reward with its coins and light, and the wait counter. */
    static void VsOnline(GameObject root)
    {
        GameObject panel = Child(root, "panelVSOnlineSelect");
        VsOnlineStageManager manager = panel.AddComponent<VsOnlineStageManager>();
        for (int i = 0; i < manager.stages.Length; i++)
        {
            GameObject stage = Child(panel, "stage" + (i + 1));
            stage.GetComponent<UIButton>();
            foreach (string part in new[] { "fee", "reward" })
            {
                Child(stage, part).GetComponent<UILabel>();
            }
            Sprite(Child(stage, "bulleye"), "bulleye");
            Sprite(Child(stage, "selected"), "selected");
            manager.stages[i] = stage;
        }
        GameObject matching = Child(panel, "matching");
        matching.AddComponent<MatchingScene>();
        Child(matching, "oppoWheel").AddComponent<Wheel>();
        foreach (string player in new[] { "playerMine", "playerOppo" })
        {
            Child(matching, player + "/playerHead/head").GetComponent<UISprite>();
            foreach (string label in new[] { "playerLevel", "playerName", "playerCoin" })
            {
                Child(matching, player + "/" + label).GetComponent<UILabel>();
            }
        }
        Child(matching, "playerOppo").GetComponent<TweenAlpha>();
        CoinReward(Child(matching, "rewardObject"));
        LightTween(Child(matching, "rewardObject/light"));
        Child(matching, "rewardObject/Label").GetComponent<UILabel>();
        Sprite(Child(matching, "spriteCountingDown"), "countingDown");
        Child(matching, "textCountingDown").GetComponent<UILabel>();
        matching.SetActive(false);
        panel.SetActive(false);
    }
}
