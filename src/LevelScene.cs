/*
 * Drives the level-selection screen. Header buttons are wired to numeric ids that OnButtonClick
 * handles, and one panel at a time is shown through a small stack of panel ids held in
 * panelIdStack and top. PushPanel records an id and calls ShowPanel. PopPanel shows the entry
 * beneath and loads scene 1 once the stack is empty, and both the back button and Escape walk this
 * stack. GameVar.levelBig and warnType carry the pending choice from SelectLevelBig or the Warn
 * methods into the warning dialog and its OK and close handlers. Update keeps the coin label, the
 * ad button and the achievement button in step with game state.
 */
using UnityEngine;

public class LevelScene : MonoBehaviour, OnButtonClickListener {

    /// <summary>
    /// Static, so the value survives a scene load; the btDailyBouns button sets it to 1, otherwise
    /// it stays -1.
    /// </summary>
    public static int SignInt = -1;

	public GameObject[] 			gamePanels;
	public GameObject coin_not;
	public UIScrollView 			levelBig;
	public GameObject               levelBig2;
	public UIScrollView 			levelSmall;
	public VsOnlineStageManager		panelVSOnlineSelect;

	public GameObject 				panelShop;
	public UIWidget                 panelShopUI;
	public GameObject 				dialogWarning;
	public UILabel 					dialogWarningContent;
	public UILabel					coinsTotal;

	public GameObject                 playerInfo;
	
	public GameObject               panelPurchase;
	private LevelBigManager			levelBigManager;
	
	public UIButton					buttonBack;
	public UIButton					buttonClose;
	public UIButton					buttonGoShop;
	public UIButton 				watchAD;
	public UIButton					buttonCoin;
	public UIButton					buttonShop;
	private UISprite				shopSprite;
	
	public GameObject				snowEffect;
    public SoundManager				soundManager;
	
	private static LevelScene       _instance;
	
    
    
    /// <summary>
    /// Ids of the panels shown, oldest first; top counts the used slots, and PushPanel keeps top at
    /// 4 or below.
    /// </summary>
    private int[] 					panelIdStack = new int[5];

    void Awake()
    {
        _instance = this;
        GlobalDefine.init();
        GameVar.init();
        LevelLoader.LoadLevels();

        levelBigManager = levelBig.GetComponent<LevelBigManager>();

        // Ids sent to OnButtonClick: -100 back, -200 close, 1 for both the coin and go-shop
        // buttons, 2 shop, 4 and 5 the warning dialog's OK and close, 49 btDailyBouns, 50
        // achievements, 51 rewarded ad.
        GameHelper.InitButtonClickListener(buttonBack, Var.BUTTON_ID_BACK, this);
        GameHelper.InitButtonClickListener(buttonClose, -200, this);
        GameHelper.InitButtonClickListener(buttonCoin, 1, this);
        GameHelper.InitButtonClickListener(buttonGoShop, 1, this);
        GameHelper.InitButtonClickListener(buttonShop, 2, this); 
        GameHelper.InitButtonClickListener(dialogWarning.transform.Find("panel/BtOK").gameObject, 4, this);
        GameHelper.InitButtonClickListener(dialogWarning.transform.Find("panel/BtClose").gameObject, 5, this);
        GameHelper.InitButtonClickListener(btDailyBouns, 49, this);
        GameHelper.InitButtonClickListener(btAchivements, 50, this);
        GameHelper.InitButtonClickListener(watchAD, 51, this);
        MusicManager.GetInstance().ChangeMusic();


        // The header shows player 0's icon, level, level progress and name, read once here.
        peopleHead.spriteName = "head" + ItemManager.Instance().GetIconIndex(Var.ID_SELF);
        peopleLevel.text = "Lv." + ItemManager.Instance().GetLevel(Var.ID_SELF);
        peopleLevelProgress.fillAmount = ItemManager.Instance().GetLevelProgress(Var.ID_SELF);
        peopleName.text = ItemManager.Instance().GetName(Var.ID_SELF);

        RiseSdk.Instance.CloseBanner();
    }

    public void SetIsGunShow(bool show)
    {
        isGunShow = show;
    }
    public bool GetIsGunShow()
    {
        return isGunShow;
    }
    /// <summary>
    /// Sets both the visual state and isEnabled, so a disabled button both looks and acts disabled;
    /// the coin and shop buttons share the shop flag.
    /// </summary>
    public void EnableTopButtons(bool back, bool shop) {
		LogUtils.w("enable buttons: " + back + "  " + shop);
		buttonBack.state	= back ? UIButtonColor.State.Normal : UIButtonColor.State.Disabled;
		buttonCoin.state	= shop ? UIButtonColor.State.Normal : UIButtonColor.State.Disabled;
		buttonShop.state	= shop ? UIButtonColor.State.Normal : UIButtonColor.State.Disabled;
		buttonBack.isEnabled= back;
		buttonCoin.isEnabled= shop;
		buttonShop.isEnabled= shop;
	}
	
	public static LevelScene Instance()
	{
		return _instance;
	}

    /// <summary>
    /// Deactivates every active entry of gamePanels without touching the panel stack, so top and
    /// panelIdStack still describe the earlier panels.
    /// </summary>
    public void ClosePanel()
    {
        for (int i = 0; i < gamePanels.Length; i++)
        {
            if (gamePanels[i].activeSelf)
            {
                gamePanels[i].SetActive(false);
            }
        }
    }
	/// <summary>
	/// Closes the topmost layer, checked in this order: purchase panel, warning dialog,
	/// online-versus selection, shop, then the level views. The first active one wins, so an open
	/// dialog is closed before the panel under it.
	/// </summary>
	public void OnButtonBackClick()
	{
		if (soundManager != null) {
			soundManager.PlaySound(SoundIds.SOUND_BUTTON);
		}
		if (panelPurchase.gameObject.active) {
			ShowPurchasePanel(false);
		} else if (dialogWarning.active) {
			// Dismissing the Christmas-level warning records that it was seen and asks
			// levelBigManager to scroll to the end.
			if (warnType == Var.WARN_CHRISTMAS_LEVEL) {
				GameVar.SetIsNoticeChritstmasShow();
				levelBigManager.scroll_to_end=true;
			}
			dialogWarning.SetActiveRecursively(false);
			// levelBig is cleared so that a later OnEnable does not reopen the stage panel (6).
			GameVar.levelBig = -1;
			PopPanel();
		} else if (panelVSOnlineSelect.gameObject.active) {
			panelVSOnlineSelect.OnButtonClick(Var.BUTTON_ID_BACK);
		} else if (panelShop.active) {
			ShopScene s = panelShopUI.GetComponent<ShopScene>();	
			if (s != null) {
				// ShopScene handles its own inner back step first; the scene leaves the shop only
				// when that call returns false.
				if (!s.OnButtonBackClick()) {
					// If the shop is the only entry and shopFrom is 3, the stack is replaced by
					// the panel for the current game mode: 7 for VsOnline, 1 for Vs, 6 otherwise.
					if (top <= 1 && GameHelper.shopFrom == 3) {
                        if (GameVar.gameMode == GameMode.VsOnline)
                        {
                            PushPanel(7, true);
                        }
                        else if (GameVar.gameMode == GameMode.Vs)
                        {
                            PushPanel(1, true);
                        }
                        else
                        {
                            PushPanel(6, true);
                        }
					} else {
						PopPanel();
					}
				}
			}

		} else if (panelVSOnlineSelect.gameObject.active) {
				Application.LoadLevel(1);
		} else if (levelBig.gameObject.active) {
				Application.LoadLevel(1);
		} else if (levelSmall.gameObject.active) {
				Application.LoadLevel(1);
		} else {
			// None of the checked objects is active, so the stack restarts at panel 0.
			PushPanel(0, true);
		}
	}
	
	public void OnButtonClick(int buttonId) {
		switch (buttonId) {
		case 1:
			// The coin and go-shop buttons hide coin_not, turn on shopcamera and push the purchase
			// panel.
			coin_not.SetActive(false);
			shopcamera.enabled = true;
			ShowPurchasePanel(true);
			break;
		case 2:
			PushPanel(2, false);
            break;
		// OK on the warning dialog; what it does depends on the warnType set when the dialog was
		// pushed.
		case 4:
			if (warnType == Var.WARN_CHRISTMAS_LEVEL)
			{
				GameVar.SetIsNoticeChritstmasShow();
				dialogWarning.SetActiveRecursively(false);
				GameVar.levelBig = -1;
				levelBigManager.scroll_to_end=true;
				PopPanel();
			}
			else if (warnType == Var.WARN_DISTANCE_PROBLEM) {
				PopPanel();
				GameHelper.DismissDialog(dialogWarning);
				OnButtonClick(2);
			} else if (warnType == 4 && GameVar.GetUserCoins() >= Var.unlockCoins[GameVar.levelBig]) {	// speed coins to unlock
				
				GameVar.SaveCoins(-Var.unlockCoins[GameVar.levelBig]);
				GameVar.SetLevelBigLockStatus(GameVar.levelBig);
				
				dialogWarning.SetActiveRecursively(false);
				levelBigManager.ReInit();
				GameVar.levelBig = -1;
				
				PopPanel();
			} else {
				dialogWarning.SetActiveRecursively(false);
				GameVar.levelBig = -1;
				if (top > 1) {
					top --;
				}
				PushPanel(3, false);
			}
            break;
		case 5:
			if (warnType == Var.WARN_CHRISTMAS_LEVEL)
			{
				GameVar.SetIsNoticeChritstmasShow();
				levelBigManager.scroll_to_end=true;
			}
			dialogWarning.SetActiveRecursively(false);
			GameVar.levelBig = -1;
			PopPanel();
            break;
        case 49:
            Application.LoadLevel(1);
            // SignInt is static, so the 1 stays set across the load of scene 1.
            SignInt = 1;
			break;
		case 50:
			{
				// If the shop is open it is hidden and isGunShow is set. is_showing_achievements
				// lets Update re-check the achievement button once the dialog closes.
				coin_not.SetActive(false);
				if(panelShop.activeSelf)
				{
					isGunShow=true;
					panelShop.SetActive(false);
				}
				is_showing_achievements = true;
				dialogAchivements.gameObject.SetActiveRecursively(true);
			}
			break;
		case 51:
			// 51 is passed as the ad's id; Update enables watchAD only while the shop is open.
			RiseSdk.Instance.ShowRewardAd(51);
			break;
		default:
            if (buttonId == Var.BUTTON_ID_BACK)
            {	// back to the former panel.
                OnButtonBackClick();
            }
            // Close (-200) hides coin_not and turns shopcamera on without changing the panel
            // stack.
            if (buttonId == -200) {
				coin_not.SetActive(false);
				shopcamera.enabled = true;
            }
            break;
		}
	}
	
	private void OnEnable()
    {
		// The first stack entry comes from GameHelper.menuButtonClickId: 0 opens the stage panel
		// (6) when a levelBig is pending and panel 0 otherwise, and any other id is pushed as is.
		// clear is true, so the stack starts fresh on every enable.
		EnableTopButtons(true, true);
        
		if (GameHelper.menuButtonClickId == 0) {
			if (GameVar.levelBig >= 0) {
				PushPanel(6, true);
			} else {
				PushPanel(0, true);
			}
        } else if (GameHelper.menuButtonClickId == 7) {
            PushPanel(GameHelper.menuButtonClickId, true);
        }
        else {
			PushPanel(GameHelper.menuButtonClickId, true);
		}

		snowEffect.SetActiveRecursively(false);
		
		coinsTotal.text = "" + GameVar.GetUserCoins();
	}

    /// <summary>
    /// A match result goes to the online-versus panel if it is showing; otherwise the game scene
    /// starts directly in VsOnline mode.
    /// </summary>
    public void OnMatchResultReceived()
    {
        if (panelVSOnlineSelect.gameObject.active)
        {
            panelVSOnlineSelect.OnMatchResultRecieved();
        }
        else
        {
            GameHelper.GotoGameScene(GameMode.VsOnline);
        }
    }

	/// <summary>
	/// Example: stack [0,2,3] with top 3 becomes top 2 and shows panel 2. Popping the last entry
	/// shows nothing, clamps top at 0 and loads scene 1.
	/// </summary>
	private void PopPanel() {	// hide last panel shows, and show the previous panel
		top --;
		if (top > 0) {
			ShowPanel(panelIdStack[top-1]);
		}
		if (top <= 0) {	top = 0; Application.LoadLevel(1); }
	}
	
	/// <summary>
	/// Pushing the id already on top does nothing, so repeated clicks don't stack duplicates. clear
	/// empties the stack first; otherwise, once four entries are used, the fourth is overwritten,
	/// e.g. [0,6,2,3] pushing 5 gives [0,6,2,5].
	/// </summary>
	private void PushPanel(int panel_id, bool clear) {
		Debug.Log("<<<<<<<<<<<<<<<<<<<level scene panel show: " + panel_id);
		if (top <= 0 || panelIdStack[top-1] != panel_id) {
			if (clear) {	top = 0; }
			else if (top >= 5-1) {	// close a screen if exceed the max length of the screen queue
				top = 3;
			}
			panelIdStack[top ++] = panel_id;
			ShowPanel(panel_id);
		}
	}
	
	/// <summary>
	/// level is 1-based and is stored 0-based in levelBig, which indexes Var.unlockCoins for the
	/// unlock prompt. Locked stages open the warning with warnType 4, and open stages go to panel
	/// 6.
	/// </summary>
	public void SelectLevelBig(int level, LevelBigData data) {
		if (soundManager != null) {	soundManager.PlaySound(SoundIds.SOUND_BUTTON); }
		GameVar.levelBig = level-1;
		GameVar.preLevelBig = GameVar.levelBig;
		if (data.locked) {
			warnType = 4;	// unlock it
			PushPanel(5, false);
		} else {
			PushPanel(6, false);
		}
	}
	
	/// <summary>
	/// level is the 0-based item index from LevelSmallManager; levelBig is derived from it.
	/// </summary>
	public void SelectLevelSmall(int level) {
		if (soundManager != null) {
			soundManager.PlaySound(SoundIds.SOUND_BUTTON);
		}
		GameVar.levelSmall = level;
		GameVar.levelBig = GameVar.getBigLevelIndex(GameVar.levelSmall);
		GameVar.preLevelBig = GameVar.levelBig;
		
		// The event id packs both indices: levelBig 2 and levelSmall 65 give 100+60+65 = 225.
		Platform.FlurryLogEvent(Var.EVENT_LEVEL_CLICK+GameVar.levelBig*30+GameVar.levelSmall);
		
		DataLevel dataLevel = LevelLoader.getNewLevel(GameVar.levelSmall);
		// mapType picks the mode: 1 Reward, 2 Gift, anything else Single.
		if (dataLevel.mapType == 1) {
				GameVar.gameMode = GameMode.Reward;
		} else if (dataLevel.mapType == 2) {
			GameVar.gameMode = GameMode.Gift;
		} else {
				GameVar.gameMode = GameMode.Single;
		}
		Platform.HideFeatureView();
		GameHelper.isTutorialFromHelpButton = false;
		// Any level other than the very first marks the tutorial as already shown.
		if (GameVar.levelBig != 0 || GameVar.levelSmall != 0) {
			GameHelper.isTutorialShowed = true;
		}
		// menuButtonClickId 0 makes OnEnable reopen panel 0 or 6 when this scene returns.
		// LoadingScene reads NEXTSCENE to choose the scene it loads asynchronously.
		GameHelper.menuButtonClickId = 0;
		
		GameHelper.NEXTSCENE = 3;
        
        Application.LoadLevel(0);

	}

    public void WarnChristmasLevel()
    {
        // The guard stops a second push while the dialog is already up; the warning type selects
        // the message and the handling on close.
        if(!dialogWarning.active)
        {
            warnType = Var.WARN_CHRISTMAS_LEVEL;
            PushPanel(5, false);
        }
    }
	public void WarnDistance() {
		warnType = Var.WARN_DISTANCE_PROBLEM;	// need change squre
		PushPanel(5, false);
	}
	public void SelectVsOnlineStage(int stageId) {
	}
	
	/// <summary>
	/// Each case changes only the objects it lists, and any other object keeps its current state.
	/// adsPanel stays true for every id but 6, and featureViewShowing makes Show and
	/// HideFeatureView run only when the state changes.
	/// </summary>
	private void ShowPanel(int panel_id) {		// show the specified panel and hide all others
		bool adsPanel = true;
		switch (panel_id) {
		case 0:
			panelShopUI.gameObject.SetActiveRecursively(false);
			panelShop.SetActiveRecursively(false);
			panelPurchase.gameObject.SetActiveRecursively(false);
			panelVSOnlineSelect.gameObject.SetActiveRecursively(false);
			levelSmall.gameObject.SetActiveRecursively(true);
			levelBig.gameObject.SetActiveRecursively(false);
            levelBig2.gameObject.SetActiveRecursively(false);
            break;
		case 2:	// panel shop
			levelBig2.gameObject.SetActiveRecursively(false);
			levelBig.gameObject.SetActiveRecursively(false);
			levelSmall.gameObject.SetActiveRecursively(false);
			panelVSOnlineSelect.gameObject.SetActiveRecursively(false);
			panelPurchase.gameObject.SetActiveRecursively(false);

			panelShop.SetActiveRecursively(true);
			panelShopUI.gameObject.SetActiveRecursively(true);
			
			break;
		case 3:	// panel purchase
			levelBig2.gameObject.SetActiveRecursively(false);
            levelBig.gameObject.SetActiveRecursively(false);
            levelBig2.gameObject.SetActiveRecursively(false);
			levelSmall.gameObject.SetActiveRecursively(false);
			panelShopUI.gameObject.SetActiveRecursively(false);
			panelShop.SetActiveRecursively(false);
			panelPurchase.gameObject.SetActiveRecursively(true);
			break;
            
		// The warning is overlaid: shop and purchase objects are not touched here. The text
		// follows warnType, and any other value leaves the previous text in place.
		case 5:	// panel warning
			levelBig.gameObject.SetActiveRecursively(false);
			levelSmall.gameObject.SetActiveRecursively(false);
			dialogWarning.SetActiveRecursively(true);
			if (warnType == 4) {
				dialogWarningContent.text = "Do you want to speed " + Var.unlockCoins[GameVar.levelBig] + " Gold to unlock this scene right now?";
			} else if (warnType == Var.WARN_DISTANCE_PROBLEM) {
				dialogWarningContent.text = "Your snipe's range is too low for this stage, do you want to purchase a better one?";
			}else if(warnType == Var.WARN_CHRISTMAS_LEVEL)
            {
                dialogWarningContent.text = "We have added the [ff0000]Christmas Eve[-] Level, Would you want to have a try?";
            }
			break;
        case 6:
            panelShopUI.gameObject.SetActiveRecursively(false);
			panelShop.SetActiveRecursively(false);
			panelPurchase.gameObject.SetActiveRecursively(false);
			panelVSOnlineSelect.gameObject.SetActiveRecursively(false);
            levelBig2.gameObject.SetActiveRecursively(false);
			levelBig.gameObject.SetActiveRecursively(false);
            levelBig2.gameObject.SetActiveRecursively(false);

            adsPanel = false;
			levelSmall.gameObject.SetActiveRecursively(true);
            RiseSdk.Instance.CloseBanner();

            break;
        case 7:
            levelBig.gameObject.SetActiveRecursively(false);
            levelSmall.gameObject.SetActiveRecursively(false);
            panelShopUI.gameObject.SetActiveRecursively(false);
            panelShop.SetActiveRecursively(false);
            panelPurchase.gameObject.SetActiveRecursively(false);

            panelVSOnlineSelect.Show(0);
            playerInfo.SetActive(true);
            break;
		}
		
		if (adsPanel && !featureViewShowing) {
			featureViewShowing = true;
			Platform.ShowFeatureView();
		} else if (!adsPanel && featureViewShowing) {
			featureViewShowing = false;
			Platform.HideFeatureView();
		}
	}
	
	/// <summary>
	/// Showing pushes only while the panel is hidden, and hiding pops only while it is shown, so
	/// the stack never gains or loses an extra entry.
	/// </summary>
	public void ShowPurchasePanel(bool visible) {	// buy diamond
		Debug.Log("show purchase panel! " + visible);
		if (visible && !panelPurchase.gameObject.active) {
			if (soundManager != null) {	soundManager.PlaySound(SoundIds.SOUND_BUTTON);	}
			PushPanel(3, false);
		} else if (!visible && panelPurchase.gameObject.active) {
			PopPanel();
		}
	}
	/// <summary>
	/// Tracks whether Platform.ShowFeatureView was the last call, so ShowPanel makes each call once
	/// per change.
	/// </summary>
	private bool featureViewShowing = false;

    private int top = 0;
    /// <summary>
    /// 3 range warning, 4 coin unlock, 104 Christmas notice; read by ShowPanel and by the OK and
    /// close handlers.
    /// </summary>
    private int warnType = 0;
    /// <summary>
    /// Last coin count written to coinsTotal; Update rewrites the label only when GameVar reports a
    /// different value.
    /// </summary>
    private int userCoins = 0;

    public UISprite peopleHead;
    public UILabel peopleLevel;
    public UISprite peopleLevelProgress;
    public UILabel peopleName;

    public Camera shopcamera;
    public UIButton btDailyBouns;

	/// <summary>
	/// True while the achievements dialog opened by button 50 is up; Update clears it once the
	/// dialog is hidden.
	/// </summary>
	bool is_showing_achievements = false;
	public DialogAchievements dialogAchivements;
	public UIButton btAchivements;
    private bool isGunShow;
    // Update is called once per frame
    void Update () {
        if (panelShop.activeSelf==true)
        {
            watchAD.isEnabled= true;
        }
        else
        {
            watchAD.isEnabled = false;
        }
        // Escape acts as back only while the back button is enabled and the level list's
        // dialogReady is hidden, so it cannot leave the screen from under that dialog.
        if (Input.GetKeyUp(KeyCode.Escape) && buttonBack.isEnabled && !levelSmall.transform.GetComponent<LevelSmallManager>().dialogReady.gameObject.activeSelf) {
			OnButtonBackClick();
		}
		
		if (userCoins != GameVar.GetUserCoins()) {
			userCoins = GameVar.GetUserCoins();
			coinsTotal.text = "" + userCoins;
		}

		if (is_showing_achievements && !dialogAchivements.gameObject.active)
		{
			is_showing_achievements = false;
			CheckButtonAchievement();
		}
	}


	void CheckButtonAchievement()
	{
		// The scale is reset to one before deciding, so a stopped tween does not leave the button
		// mid-pulse; when an award is ready the tween replays from the start.
		TweenScale ts = btAchivements.GetComponent<TweenScale>();
		btAchivements.transform.localScale = Vector3.one;
		if (CheckAchievementsFinished())
		{
			ts.enabled = true;
			ts.ResetToBeginning();
			ts.PlayForward();
		}
		else
		{
			ts.enabled = false;
		}
	}

	/// <summary>
	/// Returns true as soon as one task whose award is uncollected has reached its target count.
	/// </summary>
	bool CheckAchievementsFinished()
	{
		ItemTask[] list = LevelLoader.taskList;
		if (list != null)
		{
			ItemManager im = ItemManager.Instance();
			for (int i=0; i<list.Length; i++)
			{
				ItemTask task = list[i];
				if (task == null)
					continue;
				if (!im.IsTaskAwardCollected(task.id))
				{
					// id_big chooses the progress source: 13 login days, 12 player level, 10 wins,
					// 11 best win streak, 1 to 5 the play count of scene id_big-1, 6 to 9 the ring
					// count at id_big+2 (6 maps to 8). Any other id keeps -1.
					int count = -1;
					if (task.id_big == Var.ACHIEVEMENT_TYPE_LOGIN_DAYS) {
						count = GameVar.GetMaxLoginDays();
					} else if (task.id_big == Var.ACHIEVEMENT_TYPE_LEVEL) {
						count = im.GetLevel(Var.ID_SELF);
					} else if (task.id_big == Var.ACHIEVEMENT_TYPE_WINS) {
						count = im.GetPlayer(Var.ID_SELF).wins;
					} else if (task.id_big == Var.ACHIEVEMENT_TYPE_WINS_STREAK) {
						count = im.GetPlayer(Var.ID_SELF).max_win_streak;
					} else if (task.id_big <= Var.ACHIEVEMENT_TYPE_SCENE_4 && task.id_big >= Var.ACHIEVEMENT_TYPE_SCENE_0) {
						count = GameVar.GetScenePlayCount(task.id_big - Var.ACHIEVEMENT_TYPE_SCENE_0);
					} else if (task.id_big <= Var.ACHIEVEMENT_TYPE_RING11 && task.id_big >= Var.ACHIEVEMENT_TYPE_RING8) {
						count = GameVar.GetRingCount(task.id_big - Var.ACHIEVEMENT_TYPE_RING8 + 8);
					}
					if (count >= task.count)
					{
						return true;
					}
				}
			}
		}
		return false;
	}
}
