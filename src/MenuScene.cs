/*
 * Runs the main menu: it registers each button with a numeric id, routes clicks through one
 * switch, and opens or closes the menu's panels and dialogs. Awake sets the static instance,
 * initializes the shared game state and SDK, and clears opponent data and the map list. Update
 * polls shared flags each frame: it refreshes the coin label, opens the daily bonus, shows the
 * feature view when the platform timer runs out, moves on to online mode once connecting ends, and
 * maps Escape or Backspace to closing the topmost panel. Clicks are ignored until the feature view
 * has been shown.
 */
using System;
using UnityEngine;


public class MenuScene : MonoBehaviour, OnButtonClickListener
{
    /// <summary>
    /// Polled by Update: while false, an open warning dialog other than no-network is closed and
    /// online mode is started.
    /// </summary>
    public bool is_showing_connecting;
    public GameObject BtCoin;
	public GameObject buttonPlay;
	public GameObject buttonVS;
	public GameObject buttonMoreGames;
	public GameObject buttonHelp;
	public GameObject buttonMusic;
	public GameObject buttonSound;
	public GameObject Music_on;
	public GameObject Sound_on;
	public UIButton buttonDailyBonus;

    public GameObject buttonSetting;
    public GameObject panelSetting;
	
	public GameObject buttonAchievement;
	public GameObject panelAchievement;
	public UIButton GameExit;
	
	public GameObject buttonOnSale;
	public GameObject buttonShop;
	public UILabel textOnSaleTime;

    public GameObject panelDailyBonus;
	public GameObject panelExit;
	public GameObject panelPurchase;
	public GameObject dialogWarning;
	UILabel warnText;
	UILabel warnTextTips;
	/// <summary>
	/// Chooses which message the warning dialog shows; set by ShowDialog.
	/// </summary>
	int warnType = 0;
	
	public GameObject snowEffect;
	public UITexture nguiWidthTexture;
	
    /// <summary>
    /// Private, static and never cleared here, so the automatic daily bonus is scheduled at most
    /// once per run, even across reloads of this scene.
    /// </summary>
    static bool isShowingDailyBonus = false;
	
	public OnSaleManager onSaleManager;
	
    static MenuScene _instance;
    public static MenuScene Instance(){
        return _instance;
    }

	public ArrowTypeChanger arrowTypeChanger;
	public SoundManager soundManager;

    public UISprite peopleHead;
    public UILabel peopleLevel;
    public UISprite peopleLevelProgress;
    public UILabel peopleName;
    public UISlider levelProgress;
    public UILabel levelValue;

    private UILabel coinsTotal;
    /// <summary>
    /// Last coin total written to the label; Update compares it with GetUserCoins to refresh only
    /// on change, so starting at 0 makes any nonzero balance refresh on the first frame.
    /// </summary>
    private float userCoins=0;

    /// <summary>
    /// Ids passed to InitButtonClickListener and received back in OnButtonClick; 4, 13 and 14 are
    /// used as literals for the coin, settings and achievement buttons.
    /// </summary>
    const int BUTTON_PLAY = 0;
	const int BUTTON_VS = 1;
	const int BUTTON_MOREGAMES = 2;
    const int BUTTON_VS_ONLINE = 3;
	const int BUTTON_RATE = 5;
	const int BUTTON_HELP = 6;
	const int BUTTON_MUSIC = 7;
	const int BUTTON_SOUND = 8;
	const int BUTTON_DAILYBONUS = 9;
	const int BUTTON_ONSALE = 10;
	const int BUTTON_SHOP = 11;
	const int BUTTON_DIALOG_CANCEL = 12;

	/// <summary>
	/// Ids for ShowPanel, public so other scripts can open or close these panels.
	/// </summary>
	public const int PANEL_DAILY_BONUS = 0;
	public const int PANEL_ONSALE = 1;
	public const int PANEL_PURCHASE = 2;
	public const int DIALOG_WARNING = 3;
    private UISprite btDailyBounsSprite;

    void Awake()
	{
        _instance = this;

        // This text is overwritten below with the stored coin total.
        coinsTotal = BtCoin.transform.FindChild("Label").GetComponent<UILabel>();
        coinsTotal.text = userCoins + "";
        GameHelper.InitButtonClickListener(BtCoin,4,this);
        GameHelper.InitButtonClickListener(buttonSetting,13,this);

        GameHelper.InitButtonClickListener(buttonAchievement,14,this);
        GlobalDefine.init();
		GameVar.init();
		GameHelper.init();
		
		LevelLoader.LoadLevels();
		ItemManager.Instance().ReleaseOpponentData();//单例	
		ItemManager.Instance().SetMapList(null);//单例	
		GameVar.contestType = 1;
		GameVar.SetMatchResponse(null);
		
		BtCoin.transform.FindChild("Label").GetComponent<UILabel>().text = GameVar.GetUserCoins().ToString();
		warnText = dialogWarning.transform.Find("panel/bar/TextScore").GetComponent<UILabel>();
		warnTextTips = dialogWarning.transform.Find("panel/bar/Label").GetComponent<UILabel>();

		GameHelper.InitButtonClickListener(buttonPlay, BUTTON_PLAY, this);
		GameHelper.InitButtonClickListener(buttonVS, BUTTON_VS, this);
		GameHelper.InitButtonClickListener(buttonHelp, BUTTON_HELP, this);
		GameHelper.InitButtonClickListener(buttonSound, BUTTON_SOUND, this);
		GameHelper.InitButtonClickListener(buttonMusic, BUTTON_MUSIC, this);
		GameHelper.InitButtonClickListener(buttonDailyBonus, BUTTON_DAILYBONUS, this);
		GameHelper.InitButtonClickListener(buttonOnSale, BUTTON_ONSALE, this);
		GameHelper.InitButtonClickListener(buttonShop, BUTTON_SHOP, this);
		// Both close and OK on the warning dialog only close it.
		GameHelper.InitButtonClickListener(dialogWarning.transform.Find("panel/BtClose"), BUTTON_DIALOG_CANCEL, this);
		GameHelper.InitButtonClickListener(dialogWarning.transform.Find("panel/BtOK"), BUTTON_DIALOG_CANCEL, this);
		GameHelper.InitButtonClickListener(GameExit, ButtonIds.BUTTON_GAME_QUIT, this);

		SetMusicButtonStatus(GameVar.GetMusicOn());
		SetSoundButtonStatus(GameVar.GetSoundOn());
		
		GameHelper.EnterMainSceneCount ++;
		GameHelper.getInstance().SetMenuScene(this);
		
		RiseSdk.Instance.Init();
		
		SceneManager.Instance().FirstSceneSet();

        int count =GameVar.GetNewLevelSmallUnlockCount();
        // Progress is out of 150: 75 unlocked levels give a slider value of 0.5 and the text 75 /
        // 150.
        levelProgress.value = count / 150f;
        levelValue.text ="" + count +" / 150";
        RiseSdk.Instance.ShowBanner(4);
    }

    /// <summary>
    /// Same effect as the Play button, but without the click gate and the button sound.
    /// </summary>
    public void ClickSaleTweo()
    {
        GameHelper.menuButtonClickId = 0;
        GameVar.levelBig = -1;
        GameVar.levelSmall = -1;
        Application.LoadLevel(2);
    }

   public void OnButtonClick(int buttonId)
{
		// Clicks are dropped until Update has shown the feature view and while the daily bonus or
		// exit panel is open; this also applies to the online switch that Update triggers.
		if (GameHelper.isFeatureViewShowed == false || panelDailyBonus.active == true || panelExit.active == true)
		{
			return;
		}
		// The NGUI screen size is read from the reference texture on the first accepted click
		// only.
		if (!GameHelper.isNGUIWidthGet)
		{
			GameHelper.setNguiWidth(nguiWidthTexture.width, nguiWidthTexture.height);
		}
		if(soundManager != null)
		{
			soundManager.PlaySound(SoundIds.SOUND_BUTTON);
		}
		switch (buttonId)
		{
			case BUTTON_PLAY:
				GameHelper.menuButtonClickId = 0;
				GameVar.levelBig = -1;
				GameVar.levelSmall = -1;
				Application.LoadLevel(2);
				break;
			case BUTTON_VS:
			// Both versus ids load scene 2 with click id 7; BUTTON_VS_ONLINE has no button
			// registered here and arrives only from Update.
			case BUTTON_VS_ONLINE:
				GameHelper.menuButtonClickId = 7;
				Application.LoadLevel(2);
				break;
			case BUTTON_MOREGAMES:
				break;
			case 4:
				panelPurchase.SetActiveRecursively(true);
				break;
			case BUTTON_RATE:
				break;
			// Help replays the tutorial: it selects single mode at level 0-0 and goes through
			// scene 0 with NEXTSCENE 3.
			case BUTTON_HELP:
				Platform.FlurryLogEvent(Var.EVENT_BUTTON_HELP);
				Platform.HideFeatureView();
				GameVar.gameMode = GameMode.Single;
				GameVar.levelBig = 0;
				GameVar.levelSmall = 0;
				GameHelper.isTutorialShowed = false;
				GameHelper.isTutorialFromHelpButton = true;
				GameVar.ResetTutorialFromButtonRecord();
				GameHelper.NEXTSCENE = 3;
				Application.LoadLevel(0);
				break;
			case BUTTON_SOUND:
				// Toggles the stored setting, then redraws the button from the new value.
				bool soundOn = !GameVar.GetSoundOn();
				GameVar.SetSoundOn(soundOn);
				SetSoundButtonStatus(soundOn);
				break;
			case BUTTON_MUSIC:
				bool musicOn = !GameVar.GetMusicOn();
				GameVar.SetMusicOn(musicOn);
				SetMusicButtonStatus(musicOn);
				
				// Unlike sound, music is also pushed to MusicManager.
				MusicManager.GetInstance().SetMusicOn(musicOn);
				break;
			case BUTTON_DAILYBONUS:
				ShowPanel(PANEL_DAILY_BONUS, true);
				break;
			case BUTTON_ONSALE:
					ShowPanel(PANEL_ONSALE, true);
				break;
			case BUTTON_SHOP:
				// The shop is reached through scene 0 with NEXTSCENE 2.
				GameHelper.shopFrom = 1;
				GameHelper.menuButtonClickId = 2;
				GameHelper.shopButtonId = 0;
				GameHelper.NEXTSCENE = 2;
				Application.LoadLevel(0);
				break;
			case BUTTON_DIALOG_CANCEL:
					ShowPanel(DIALOG_WARNING, false);
				break;
			case 13:
				panelSetting.SetActiveRecursively(true);
				break;
				
			case 14:
				panelAchievement.SetActiveRecursively(true);
				break;
			case (int)ButtonIds.BUTTON_GAME_QUIT:
				RiseSdk.Instance.OnExit();
				break;
	}
}

	

	void OnEnable()
	{
		// Each time the menu is enabled, shows the saved character's arrow with its two animation
		// names and syncs music with the saved setting.
		arrowTypeChanger.ChangeArrow (GameVar.GetCharacterIndex (), true).GetComponent<LoopAnimation> ().SetAnimationNames ("shejianposs", "huxi");

        MusicManager.GetInstance().SetMusicOn(GameVar.GetMusicOn());
	}

	void SetMusicButtonStatus(bool musicOn)
	{
		if (musicOn)
		{
			// Both the current sprite and the button's normal sprite are set, so the icon does not
			// revert when the button leaves its hover or pressed state.
			buttonMusic.GetComponent<UISprite>().spriteName = "music_1";
            buttonMusic.GetComponent<UIButton>().normalSprite = "music_1";
			Music_on.GetComponent<UISprite>().spriteName = "on";
		}
		else
		{
			buttonMusic.GetComponent<UISprite>().spriteName = "music_2";
			buttonMusic.GetComponent<UIButton>().normalSprite = "music_2";
			Music_on.GetComponent<UISprite>().spriteName = "off";
		}
	}
	
	void SetSoundButtonStatus(bool soundOn)
	{
		if (soundOn)
		{
			buttonSound.GetComponent<UISprite>().spriteName = "sound_1";
			buttonSound.GetComponent<UIButton>().normalSprite = "sound_1";
			Sound_on.GetComponent<UISprite>().spriteName = "on";
		}
		else
		{
			buttonSound.GetComponent<UISprite>().spriteName = "sound_2";
			buttonSound.GetComponent<UIButton>().normalSprite = "sound_2";
			Sound_on.GetComponent<UISprite>().spriteName = "off";
		}
	}

    private void ShowDailyBonus()
	{
		ShowPanel(PANEL_DAILY_BONUS, true);
	}

	public void ShowDialog(int dialog_id)
	{
		// Only id 1, the connecting message, is handled; other ids do nothing.
		if (dialog_id == 1)
		{
			warnType = Var.WARN_CONNECTING_SERVER;
			ShowPanel(DIALOG_WARNING, true);
		}
	}

	public void ShowPanel(int panelId, bool visible)
	{
		switch(panelId)
		{
			case PANEL_DAILY_BONUS:
				if(!visible)
				{
					GameHelper.DismissDialog(panelDailyBonus);
				}
				else
				{
                    // If GameHelper.isDailyBonusShow is already set, the panel reopens with the
                    // stored bonus count. Otherwise the flag is set and the panel opens only when
                    // DailyBonusManager reports a day of 0 or more, closing the exit dialog if it
                    // is open.
                    if (GameHelper.isDailyBonusShow)
                    {
                        GameHelper.isDailyBonusShow = true;
                        int bonusCount = GameVar.GetBonusCount();
                        panelDailyBonus.SetActiveRecursively(true);
                        panelDailyBonus.GetComponent<DailyBonusManager>().Init(bonusCount);
                    }
				    else
				    {
                        GameHelper.isDailyBonusShow = true;
						int dailyBonus = panelDailyBonus.GetComponent<DailyBonusManager>().DailyBonusDaysCurrent();
                        if (dailyBonus >= 0)
                        {

                            panelDailyBonus.SetActiveRecursively(true);
                            panelDailyBonus.GetComponent<DailyBonusManager>().Init(dailyBonus);
                            if (panelExit.active)
                            {
                                panelExit.GetComponent<DialogExitController>().Hide();
                            }
                        }
					}
				}
				break;
			case PANEL_ONSALE:
				onSaleManager.Show(visible);
				break;
			case PANEL_PURCHASE:
				if(!visible)
				{
					GameHelper.DismissDialog(panelPurchase);
				}
				else
				{
					panelPurchase.SetActiveRecursively(true);
				}
				break;
			case DIALOG_WARNING:
				if(!visible)
				{
					GameHelper.DismissDialog(dialogWarning);
				}
				else
				{
					// Warning types other than these two keep whatever text the labels already
					// had.
					if (warnType == Var.WARN_CONNECTING_SERVER)
					{
						warnText.text = "connecting to the server, please wait...";
						warnTextTips.text = "";

				}
					else if (warnType == Var.WARN_NO_NETWORK_ACCESS)
					{
                        warnText.text = "No network access, please check it.";
						warnTextTips.text = "";
					}
					dialogWarning.SetActiveRecursively(true);
				}
				break;
			default:
				break;
		}
	}
    private void Update()
    {
        // SignInt 1 requests the daily bonus; setting it to -1 consumes the request so it opens
        // only once.
        if (LevelScene.SignInt == 1)
        {
            ShowPanel(PANEL_DAILY_BONUS, true);
            LevelScene.SignInt = -1;
        }

        if (userCoins != GameVar.GetUserCoins())
        {
            userCoins = GameVar.GetUserCoins();
            coinsTotal.text = "" + userCoins;
            Debug.Log("RiseSdk.PaymentResult.Success=MenuScene==" + GameVar.GetUserCoins());
        }
        // The daily bonus button is disabled exactly while its panel is active.
        if (panelDailyBonus.activeSelf)
        {
            buttonDailyBonus.isEnabled = false;
        }
        else
        {
            buttonDailyBonus.isEnabled = true;
        }
        // Once connecting ends, the dialog is closed and online mode is entered through
        // OnButtonClick, which still applies its gate.
        if (!is_showing_connecting && dialogWarning.active == true && warnType != Var.WARN_NO_NETWORK_ACCESS)
        {
            ShowPanel(DIALOG_WARNING, false);
            OnButtonClick(BUTTON_VS_ONLINE);
        }

		
		// Runs once: after the platform timer reaches zero the flag is set, which also unblocks
		// OnButtonClick.
		if (!GameHelper.isFeatureViewShowed && Platform.GetTimeLeft() <= 0)
		{
			GameHelper.isFeatureViewShowed = true;
			Platform.HideFakeLoading();
			Platform.ShowFeatureView();
			Platform.ShowFullScreenSmall();
		}
		
        // On first open the bonus waits until EnterMainSceneCount is positive; otherwise it is
        // scheduled at once. Either way it opens 1 s later, and the static flag stops repeats.
        if (!GameHelper.isDailyBonusShow && !isShowingDailyBonus)
        {
            if (GameVar.isFirstOpen)
            {
                if (GameHelper.EnterMainSceneCount > 0)
                {
                    isShowingDailyBonus = true;
                    Invoke("ShowDailyBonus", 1);
                }
            }
            else
            {
                isShowingDailyBonus = true;
                Invoke("ShowDailyBonus", 1);
            }
		}


        // Back closes the first open layer in this order: purchase, on sale, daily bonus, warning,
        // exit dialog; with none open it calls the SDK exit.
        if (Input.GetKeyUp(KeyCode.Escape) || Input.GetKeyUp(KeyCode.Backspace))
        {
            if (panelPurchase.gameObject.active)
            {
                ShowPanel(PANEL_PURCHASE, false);
            }
            else if (onSaleManager != null && onSaleManager.gameObject.active)
            {
                ShowPanel(PANEL_ONSALE, false);
            }
            else if (panelDailyBonus.active)
            {
                ShowPanel(PANEL_DAILY_BONUS, false);
            }
            else if (dialogWarning.active)
            {
                ShowPanel(DIALOG_WARNING, false);
            }
            else if (panelExit.active)
            {
                panelExit.GetComponent<DialogExitController>().Hide();
            }
            else
            {
                RiseSdk.Instance.OnExit();
            }

        }
    }

}
