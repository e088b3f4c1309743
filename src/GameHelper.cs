/*
 * Global state carried between scenes (the next scene, what the menu and shop should open,
 * tutorial flags, game counters) and the UI plumbing the screens share: wiring a button to a
 * listener, dismissing a dialog, starting the game scene. Its one instance holds the running
 * menu or game controller.
 */
using System;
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

    static GameHelper instance;
    static int nguiWidth;
    static int nguiHeight;
    static Festivals festival = Festivals.NON_SORT;

    MenuScene menuScene;
    GameController gameController;

    public static GameHelper getInstance()
    {
        if (instance == null)
        {
            instance = new GameHelper();
        }
        return instance;
    }

    public void SetMenuScene(MenuScene menuScene)
    {
        this.menuScene = menuScene;
        this.gameController = null;
    }

    public void SetGameController(GameController gameController)
    {
        this.gameController = gameController;
        this.menuScene = null;
    }

    /* Entering the menu: requests a previous screen left for the shop are void. */
    public static void init()
    {
        getInstance();
        shopButtonId = -1;
        shopArrowIndex = -1;
        shopBowIndex = -1;
    }

    /* Keeps the NGUI virtual screen size, measured once. */
    public static void setNguiWidth(int width, int height)
    {
        nguiWidth = width;
        nguiHeight = height;
        isNGUIWidthGet = true;
    }

    /* Puts (or reuses) a ButtonClickListener on the target; a missing target is skipped. */
    public static void InitButtonClickListener(GameObject target, int buttonId, OnButtonClickListener listener)
    {
        if (target == null)
        {
            return;
        }
        ButtonClickListener clickListener = target.GetComponent<ButtonClickListener>();
        if (clickListener == null)
        {
            clickListener = target.AddComponent<ButtonClickListener>();
        }
        clickListener.buttonId = buttonId;
        clickListener.buttonClickListener = listener;
    }

    public static void InitButtonClickListener(Component target, int buttonId, OnButtonClickListener listener)
    {
        if (target == null)
        {
            return;
        }
        InitButtonClickListener(target.gameObject, buttonId, listener);
    }

    public static void InitButtonClickListener(GameObject target, ButtonIds buttonId, OnButtonClickListener listener)
    {
        InitButtonClickListener(target, (int)buttonId, listener);
    }

    public static void InitButtonClickListener(Component target, ButtonIds buttonId, OnButtonClickListener listener)
    {
        InitButtonClickListener(target, (int)buttonId, listener);
    }

    /* Closes the dialog: it is dismissing at once and deactivated when its close has played. */
    public static void DismissDialog(GameObject dialog)
    {
        if (dialog == null)
        {
            return;
        }
        if (!dialog.activeInHierarchy)
        {
            dialog.SetActive(false);
            return;
        }
        DialogDismissListener listener = dialog.GetComponent<DialogDismissListener>();
        if (listener == null)
        {
            listener = dialog.AddComponent<DialogDismissListener>();
        }
        listener.Dismiss();
    }

    public static void DismissDialog(Component dialog)
    {
        if (dialog == null)
        {
            return;
        }
        DismissDialog(dialog.gameObject);
    }

    /* Starts the game scene in that mode through the loading scene. */
    public static void GotoGameScene(GameMode mode)
    {
        GameVar.gameMode = mode;
        NEXTSCENE = 3;
        Application.LoadLevel(0);
    }

    /* Christmas from 20 December to 6 January, otherwise no festival; worked out once a run. */
    public static Festivals GetFestivalType()
    {
        if (festival == Festivals.NON_SORT)
        {
            DateTime now = DateTime.Now;
            int today = now.Month * 100 + now.Day;
            FestivalDate[] dates = new FestivalDate[]
            {
                new FestivalDate((int)Festivals.Christmas, 1220, 1231, today),
                new FestivalDate((int)Festivals.Christmas, 101, 106, today)
            };
            Array.Sort(dates);
            festival = dates[0].is_festival ? (Festivals)dates[0].index : Festivals.NONE;
        }
        return festival;
    }
}
