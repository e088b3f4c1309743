/*
 * Builds the menu scene: global managers first, then the SceneManager backdrops, then a MenuScene
 * root whose panels start hidden and receive their controllers. It also sets up a button-sound
 * player and a character switcher holding one looping model per character price. MenuScene is
 * added last and given the sale timer label.
 */
using UnityEngine;

public static partial class Scenes
{
    /* Scene 1: the main menu, its panels (closed), the character, the backdrops, music and the home key. */
    static void Menu()
    {
        new GameObject("VersionManage").AddComponent<VersionManage>();
        new GameObject("HomeKey").AddComponent<HomeKey>();
        new GameObject("MusicManager").AddComponent<MusicManager>();

        Environments();

        GameObject root = new GameObject("MenuScene");
        MenuBackdrop(root);
        foreach (string panel in new[] { "panelSetting", "panelExit", "panelPurchase", "dialogWarning" })
        {
            Child(root, panel).SetActive(false);
        }
        Child(root, "panelExit").AddComponent<DialogExitController>();
        Achievements(root, "panelAchievement");

        GameObject dailyBonus = Child(root, "panelDailyBonus");
        dailyBonus.SetActive(false);
        dailyBonus.AddComponent<DailyBonusManager>();

        GameObject onSale = Child(root, "panelOnSale");
        onSale.SetActive(false);
        onSale.AddComponent<OnSaleManager>();

        SoundManager sound = Child(root, "sounds").AddComponent<SoundManager>();
        sound.soundIds = new[] { SoundIds.SOUND_BUTTON };
        // One audio source per sound id, so both arrays have length one.
        sound.audioSources = new AudioSource[1];

        ArrowTypeChanger character = Child(root, "character").AddComponent<ArrowTypeChanger>();
        character.isArrow = true;
        // Sized by Var.characterPrices, so model i stands for priced character i.
        character.arrows = new GameObject[Var.characterPrices.Length];
        for (int i = 0; i < character.arrows.Length; i++)
        {
            GameObject model = Engine.Asset(new GameObject("character" + i));
            model.AddComponent<LoopAnimation>();
            character.arrows[i] = model;
        }

        MenuScene menu = root.AddComponent<MenuScene>();
        // The timer label sits under panelOnSale, so it is looked up from that panel.
        menu.textOnSaleTime = Child(onSale, "textOnSaleTime").GetComponent<UILabel>();
    }
}
