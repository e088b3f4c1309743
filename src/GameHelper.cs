/*
 * Global state carried between scenes (the next scene, what the menu and shop should open,
 * tutorial flags, game counters) and the UI plumbing the screens share: wiring a button to a
 * listener, dismissing a dialog, starting the game scene. Its one instance holds the running
 * menu or game controller.
 */
// Behaviour comes with issue [menu]
using UnityEngine;

public class GameHelper
{
    public static int NEXTSCENE = 1;
    public static int menuButtonClickId = 0;
    public static int shopFrom = 0;
    public static int shopButtonId = -1;
    public static int shopArrowIndex = -1;
    public static int shopBowIndex = -1;
    public static int gameTimes = 0;
    public static int EnterMainSceneCount = 0;
    public static bool isTutorialShowed = false;
    public static bool isTutorialFromHelpButton = false;
    public static bool isFeatureViewShowed = false;
    public static bool isNGUIWidthGet = false;
    public static bool isDailyBonusShow = false;
    public static bool UNLOCKALL = false;
    public static bool DEBUG_VS = false;

    public static GameHelper getInstance()
    {
        return null;
    }

    public void SetMenuScene(MenuScene menuScene)
    {
    }

    public void SetGameController(GameController gameController)
    {
    }

    public static void init()
    {
    }

    public static void setNguiWidth(int width, int height)
    {
    }

    public static void InitButtonClickListener(GameObject target, int buttonId, OnButtonClickListener listener)
    {
    }

    public static void InitButtonClickListener(Component target, int buttonId, OnButtonClickListener listener)
    {
    }

    public static void InitButtonClickListener(GameObject target, ButtonIds buttonId, OnButtonClickListener listener)
    {
        InitButtonClickListener(target, (int)buttonId, listener);
    }

    public static void InitButtonClickListener(Component target, ButtonIds buttonId, OnButtonClickListener listener)
    {
        InitButtonClickListener(target, (int)buttonId, listener);
    }

    public static void DismissDialog(GameObject dialog)
    {
    }

    public static void DismissDialog(Component dialog)
    {
    }

    public static void GotoGameScene(GameMode mode)
    {
    }

    public static Festivals GetFestivalType()
    {
        return Festivals.NONE;
    }
}
