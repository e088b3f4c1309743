/*
 * Runs one shooting session in the game scene. It loads level data for the current
 * GameVar.gameMode, counts bullets and scores for the local side (index 0) and the opponent (index
 * 1), and shows or hides the NGUI panels around a round. Each shot is reported through AddScore,
 * which updates totals and star goals and then schedules CheckGameEnd; CheckGameEnd decides
 * whether play goes on, the turn passes, more bullets are offered or a game-over panel opens. The
 * shot flow is a GameState machine: ChangeState records the wanted state and the CHANGESTATE
 * coroutine applies it one frame later. ShowPanel, Pause and Update together hold Time.timeScale
 * near zero while a blocking panel is up, and button presses come back through OnButtonClick using
 * the ids wired in InitButtonIds.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// Acts as the scene's InputDelegate through the HandleKey* and HandleTouchEvent methods,
/// registered with inputManager in Awake. Acts as the OnButtonClickListener through OnButtonClick,
/// which InitButtonIds attaches to the scene's buttons.
/// </summary>
public class GameController : MonoBehaviour, InputDelegate, OnButtonClickListener
{
    /// <summary>
    /// Kinds of star goal. Each value is also an index into starStrings, which is why SCORE is 3
    /// and MISS is 4: they follow that array's order. AddScore and CheckGameEnd push these values
    /// onto pendingArray, and ShowNextStar reads them back to pick the label and the target count.
    /// </summary>
    private const int STAR_TYPE_9_RING = 0;
    private const int STAR_TYPE_10_RING = 1;
    private const int STAR_TYPE_HIT_BULLEYE = 2;
    private const int STAR_TYPE_MISS = 4;
    private const int STAR_TYPE_SCORE = 3;
    public DialogReady DialogReady;
    public float speed = 1f;
    /// <summary>
    /// Goal captions indexed by the STAR_TYPE constants. ShowNextStar, the game-begin panel and the
    /// pause panel read them, so the order must stay in step with those constants.
    /// </summary>
    private static string[] starStrings = new string[] {"MORE THAN 9 RINGS", "MORE THAN 10 RINGS", "MORE THAN 12 RINGS", "REQUIRE SCORE", "MISSED BULLETS LESS THAN"};
    public Transform targetTransform;
    public Transform playerTransform;
    public GameState arrowState;
    public TargetSetPosition targetSetPositionTarget;
    public PlayerAnimation playerAnimation;
    public UIWidget uiUpperNormal;
    public UIWidget uiUpperVSOnline;
    public UISprite spriteAirSpeedVs;
    public UISprite spriteAirSpeedBackgroundVs;
    public UILabel textAirSpeedVs;
    public UISprite spriteAirSpeed;
    public UISprite spriteAirSpeedBackground;
    public UILabel textAirSpeed;
    public UILabel textArrowCount;
    public UILabel textScoreCurrent;
    public UILabel textScoreTotal;
    public GameObject textScoreSingleContainer;
    public UILabel textScoreVSContainer;
    /// <summary>
    /// Seconds left in the local online turn. StartVsOnlineRound sets it to Var.TIME_VS_ONLINE, and
    /// Update decrements it during Idle, StartTouching and Touching and clamps it at 0.
    /// ShowNoticeTips shows "Hurry Up!!!" once it drops below 10.
    /// </summary>
    private float timeCountingDown;
    public UILabel textEffectArrowCountTwo;
    public UILabel[] textGameBeginTip;
    public UILabel[] textGameBeginCount;
    /// <summary>
    /// Which side is shooting: 0 is the local player and 1 is the opponent. AddArrow, AddScore,
    /// UpdateGameText and Update use it to choose between the Player0 and Player1 counters.
    /// </summary>
    private int playerCurrent;
    /// <summary>
    /// Bullets in hand for each side. Single-player, Reward and Gift play only change
    /// arrowCountPlayer0, although LoadLevel seeds both from the level's arrowCount.
    /// </summary>
    private int arrowCountPlayer0;
    private int arrowCountPlayer1;
    /// <summary>
    /// Score as shown on screen. Update moves it toward the active side's total at 20 points per
    /// second of game time, so a jump of 10 points counts up over about half a second.
    /// </summary>
    private float scoreCurrent;
    /// <summary>
    /// Running score totals. Single-player, Reward and Gift always credit scoreTotalPlayer0 (see
    /// AddScore); both VS modes also credit scoreTotalPlayer1 on the opponent's turns.
    /// </summary>
    private int scoreTotalPlayer0;
    private int scoreTotalPlayer1;
    /// <summary>
    /// Chooses what the warning dialog is about and how its buttons act, for example
    /// Var.WARN_TUTORIAL_OVER in BUTTON_DIALOG_WARN_CANCEL. It starts at -1 before any warning has
    /// been set.
    /// </summary>
    private int warnType = -1;
    public UIWidget panelGameBegin;
    public UIWidget panelGameUpper;
    public UILabel level_text;
    public UIWidget panelGameOver;
    public UIWidget panelGameOverVS;
    public UIWidget panelGamePaused;
    public UIWidget panelBuyCoins;
    public UIWidget panelPurchase;
    public UIWidget panelVSTurn;
    public Transform panelVSTurnOnline;
    public Transform panelVSOnlineGameOver;
    public Transform panelVSOnlineRematch;
    private UILabel textVSOnlineGameOverCoin;
    public GameObject panelRate;
    public DialogProfile dialogProfile;
    public GameObject dialogWarning;
    public GameObject dialogWarningPvp;
    public GameObject dialogWarningShop;
    public GameObject[] items;
    public GameObject pay;
    public UILabel warnText;
    public UILabel warnTextTips;
    public UILabel textTips;
    public UISprite arrowMaxSprite;
    public UILabel arrowMaxText;
    public UILabel tutorialText;
    public UISprite tutorialHand;
    public UITexture tutorialHandBg;
    /// <summary>
    /// Orbit angle in degrees for the tutorial hand. Update adds 3 per frame outside Idle, and
    /// LoadLevel resets it to 0.
    /// </summary>
    private float tutorialHandAngle;
    private float tutorialHandTimer;
    public GameObject buttonPause;
    private int sceneCurrentIndex;
    public InputManager inputManager;
    private PlayerAiming playerAiming;
    public bool paused;
    /// <summary>
    /// Real time spent in the Dead state, gathered in Update as deltaTime divided by timeScale.
    /// CHANGESTATE zeroes it on entering Dead, and once it passes timeDeadShow the state changes to
    /// CameraMoveBack.
    /// </summary>
    private float timer;
    /// <summary>
    /// Seconds the Dead state lasts before Update moves the camera back on its own.
    /// </summary>
    private float timeDeadShow = 2.2f;
    public PlayerChangeEquiptment playerChangeEquipmentMale;
    public PlayerChangeEquiptment playerChangeEquipmentFemale;
    /// <summary>
    /// When false, Update never leaves the Dead state by itself. OnEnable clears it for online
    /// play, and LoadLevel sets it again for the other modes.
    /// </summary>
    public bool autoMoveBack = true;
    private EffectCloud sceneEffectCloud;
    public SoundManager soundManager;
    public ParticleManager particleManager;
    public GameObject panelScoreBoard;
    public GameObject buttonScoreBoard;
    public GameObject buttonPlayerMine;
    public GameObject buttonPlayerOppo;
    public GameObject buttonPlayerOppoGameOver;
    public GameObject panelRight;
    public GameObject buttonNavigator;
    public GameObject buttonStabiliser;
    public GameObject[] buttonBuyArrows;
    public GameObject panelBuyArrow;
    public GameObject[] bowMaterials;
    public UILabel effectWindText;
    public GameObject effectWind;
    public GameObject effectStability;
    public GameObject effectNavigator;
    public GameObject effectShadow;
    public GameObject panelShowStarEffect;
    public GameObject panelTutorial;
    /// <summary>
    /// Per-level hit counters that AddScore fills and that the game-over and pause panels compare
    /// with the level's targets. One shot can raise several of them: a score of 12 counts toward
    /// the 9-ring, 10-ring and bull's-eye counters.
    /// </summary>
    private int count9Ring;
    private int count10Ring;
    private int countHitBullEye;
    private int countMiss;
    /// <summary>
    /// Coin multiplier exposed through GetRewardCoinScale. LoadLevel sets it to 10 in Reward and
    /// Gift levels whose stored day has passed, and to 1 otherwise.
    /// </summary>
    private int rewardCoinScale = 1;
    /// <summary>
    /// Shots left under the single-player shot cap, shown in arrowMaxText. LoadLevel seeds it from
    /// arrowCountMax, AddArrow with a negative count lowers it by one (never below 0), and
    /// ReviveGame adds 2. CheckGameEnd ends the level when it reaches 0.
    /// </summary>
    private int countTotalShoot;
    /// <summary>
    /// The shot cap this level started with. CheckArrowFirst compares it with countTotalShoot to
    /// detect the state after the first shot.
    /// </summary>
    private int countTotalShoot_tempsign;
    private bool isShooted;
    private Vector3 tutorialHandPos;
    /// <summary>
    /// Bow index that ChangeBow compares against; a request equal to it is ignored.
    /// </summary>
    private int bowIndex = -1;
    /// <summary>
    /// Raw score from the latest AddScore call, kept before the negative clamp. CheckGameEnd shows
    /// the distance warning only while this equals -1.
    /// </summary>
    private int xscore = -1;
    public TweenAlpha airDirectionAlpha;
    public TweenPosition airDirectionPositon;
    public TweenPosition airDirection2Positon;
    public TweenScale airDirection2Scale;
    public GameObject airDirection2;
    public Transform crossHairPos;
    /// <summary>
    /// Angle in degrees and unit axis between the crosshair ray and the aim target, computed by
    /// setInfoMove and read through the two getters below.
    /// </summary>
    private float aimMoveAngle;
    private Vector3 aimMoveDir;
    [Header("shop dialog settings")]
    public UILabel[] label_no_win_price;
    public UILabel[] label_no_win_num;
    public UILabel[] label_zoom_price;
    public UILabel[] label_zoom_num;
    public UILabel label_cur_price;
    public UILabel label_cur_info;
    public GameObject no_wind_count;
    public GameObject zoom_count;
    public GameObject[] iteam_bg;
    /// <summary>
    /// Shop slot picked in the in-game item dialog. Values 0–3 select no-wind packs and 4 or more
    /// select zoom packs, indexed as idx - 4 into the zoom arrays.
    /// </summary>
    private int curItemSelectedIdx;
    public GameObject btn_item_pay;
    public GameObject buttonRevive;
    public GameObject coinNotEnough;
    public GameObject buttonBreak;
    private TweenPosition arrowMaxSpriteAction;
    public GameObject seagullEffect;
    /// <summary>
    /// Set in Awake and returned by the static Instance(), so other components reach this
    /// controller without a scene reference.
    /// </summary>
    private static GameController _instance;
    private int userCoins;
    /// <summary>
    /// Makes the buy-more-bullets offer appear only once per level. After it has been shown,
    /// running out of bullets leads straight to game over, or to the opponent's turn in VS.
    /// LoadLevel clears it.
    /// </summary>
    private bool isPanelBuyShowed;
    private bool isBuyTutorialShow;
    /// <summary>
    /// Tells PlayerAiming.SetVsTarget whether this is the AI opponent's first shot of its turn. It
    /// is set when the turn passes and cleared after the first simulated shot.
    /// </summary>
    private bool isOpponentFirstShoot;
    public Texture2D[] turnTexture;
    public Texture2D[] resultTexture;
    /// <summary>
    /// Makes the distance warning in CheckGameEnd appear at most once per level.
    /// </summary>
    private bool isDialogDistanceWarnShow;
    /// <summary>
    /// Stops the score-target star from being queued twice in one level, since the total can stay
    /// above the target for many shots.
    /// </summary>
    private bool starScoreShowed;
    private bool isGameWin;
    private bool isGameOver;
    /// <summary>
    /// State requested by ChangeState and applied by CHANGESTATE on the next frame. IsInState and
    /// ChangeState check it together with arrowState, so a pending change counts as already being
    /// in that state.
    /// </summary>
    private GameState arrowChangeToState;
    /// <summary>
    /// Stack of queued star notices: pendingTop is the number of entries, and entries are pushed
    /// only while it is below 10, the array's length. ShowNextStar pops from the top, so the newest
    /// notice is shown first.
    /// </summary>
    private int pendingTop = 0;
    private int[] pendingArray = new int[10];
    /// <summary>
    /// Gate for aiming input. HandleTouchEvent forwards touches only while it is true and
    /// HandleKeyUpEvent only handles panels while it is true. AddScore clears it after each shot;
    /// CheckGameEnd and ShowPanel set it again, and in online play Update ties it to the turn and
    /// the countdown.
    /// </summary>
    private bool touchable = true;
    /// <summary>
    /// True until the first level with non-zero wind. In that case ResetAirSpeed only clears this
    /// flag and leaves the wind tween to BUTTON_GAMESTART_OK; on later wind changes ResetAirSpeed
    /// replays the tween itself.
    /// </summary>
    public bool isFirstShoot = true;
    public static int index_level;
    /// <summary>
    /// Time scale saved when Pause(true) starts. Pause(false) restores it, and dismissing the begin
    /// or game-over panels resets it to 1 so play resumes at normal speed.
    /// </summary>
    private float pausedTimeScale = 1f;

    public float GetAimMoveAngle()
    {
        return this.aimMoveAngle;
    }

    public Vector3 GetAimMoveDir()
    {
        return this.aimMoveDir;
    }

    /// <summary>
    /// Compares the direction of a ray through the on-screen crosshair with the direction from the
    /// main camera to PlayerAiming's target point.
    /// </summary>
    public void setInfoMove()
    {
        Vector3 targetAimPosition = PlayerAiming.Instance().GetTargetAimPosition();
        // The crosshair's position is passed through the UI camera first, and the result is then
        // used as a screen point for the main camera's ray.
        Vector3 crossHairPoint = UICamera.mainCamera.ScreenToWorldPoint(this.crossHairPos.position);
        Ray ray = Camera.main.ScreenPointToRay(crossHairPoint);
        Vector3 direction = ray.direction;
        Vector3 from = targetAimPosition - Camera.main.transform.position;
        // Vector3.Angle returns an unsigned angle between 0 and 180 degrees. The normalized cross
        // product gives the axis that turns the crosshair ray toward the target, and it is zero
        // when the two directions are parallel.
        this.aimMoveAngle = Vector3.Angle(direction, from);
        this.aimMoveDir = Vector3.Cross(direction, from).normalized;
    }

    /// <summary>
    /// Changes the bullet count of the side that is shooting (always player 0 in single player) and
    /// refreshes the counter label. Positive counts are bonus bullets from AddScore; negative
    /// counts mark a bullet used and also lower the shot cap.
    /// </summary>
    public void AddArrow(int count)
    {
        if ((GameVar.gameMode == GameMode.SinglePlayer) || (this.playerCurrent == 0))
        {
            this.arrowCountPlayer0 += count;
            this.textArrowCount.text = "" + this.arrowCountPlayer0;
        }
        else
        {
            this.arrowCountPlayer1 += count;
            this.textArrowCount.text = "" + this.arrowCountPlayer1;
        }
        // A count of 0 also takes this branch and shows "ADD 0 BULLETS".
        if (count >= 0)
        {
            // Example: count 1 gives "ADD 1 BULLET" and count 2 gives "ADD 2 BULLETS". The label
            // appears one second later through ShowEffectTextHint.
            string text = "ADD " + count + ((count != 1) ? " BULLETS" : " BULLET");
            ShowEffectTextHint(text, 1f);
        }
        else
        {
            // Hides any bonus hint still on screen. countTotalShoot drops by exactly one whatever
            // the size of the negative count, and the shot-cap counter is animated through
            // UpdateArrowMaxCount(true).
            this.textEffectArrowCountTwo.gameObject.SetActiveRecursively(false);
            this.countTotalShoot--;
            if (this.countTotalShoot < 0)
            {
                this.countTotalShoot = 0;
            }
            UpdateArrowMaxCount(true);
        }
    }

    /// <summary>
    /// Sets the hint text at once but activates and animates the label only after _time seconds,
    /// through Invoke on ShowAddArrowEffect. Invoke waits in scaled game time, so the delay
    /// stretches while play is paused.
    /// </summary>
    private void ShowEffectTextHint(string _hint, float _time)
    {
        this.textEffectArrowCountTwo.text = _hint;
        Invoke("ShowAddArrowEffect", _time);
    }

    /// <summary>
    /// Turns each remaining bullet into 10 bonus points, one every 0.2 s, by rescheduling itself
    /// with Invoke. Example: 3 bullets left add 30 points over about 0.6 s, and then the game-over
    /// panel opens. CheckGameEnd starts it once the single-player shot cap is used up and the
    /// target is met.
    /// </summary>
    private void AddExtraScore()
    {
        if (this.arrowCountPlayer0 > 0)
        {
            this.scoreTotalPlayer0 += 10;
            this.arrowCountPlayer0--;
            UpdateGameText();
            this.effectShadow.SetActiveRecursively(true);
            // Calls itself again through Invoke instead of looping, so each step renders and the
            // score visibly counts up.
            Invoke("AddExtraScore", 0.2f);
        }
        else
        {
            this.effectShadow.SetActiveRecursively(false);
            ShowPanel(Panels.PANEL_GAME_OVER, true);
        }
    }

    /// <summary>
    /// Entry point for each shot's result. It credits the score, updates star-goal counters and
    /// bonus bullets in single player, locks touch input, and schedules CheckGameEnd. A negative
    /// score counts as 0 toward totals and as a miss.
    /// </summary>
    public void AddScore(int score)
    {
        // Kept before the clamp below, so CheckGameEnd can still see the raw value (-1) when it
        // decides whether to show the distance warning.
        this.xscore = score;
        this.isShooted = true;
        if (score < 0)
        {
            score = 0;
        }
        // All single-side modes credit player 0. Only VS turns with playerCurrent 1 credit
        // scoreTotalPlayer1.
        if (GameVar.gameMode == GameMode.SinglePlayer || GameVar.gameMode == GameMode.Reward || GameVar.gameMode == GameMode.Gift
                || this.playerCurrent == 0)
        {
            this.scoreTotalPlayer0 += score;
        }
        else
        {
            this.scoreTotalPlayer1 += score;
        }

        bool arrowAdded = false;
        if (GameVar.gameMode == GameMode.SinglePlayer)
        {

            if (score <= 0)
            {
                this.countMiss++;
                
            }
            // The score-target star is queued the first time the total reaches scoreTarget. Each
            // push checks pendingTop < 10 so pendingArray cannot overflow.
            if (!this.starScoreShowed && (this.scoreTotalPlayer0 >= GameVar.dataLevel.scoreTarget) && this.pendingTop < 10)
            {
                this.pendingArray[this.pendingTop++] = STAR_TYPE_SCORE;
                this.starScoreShowed = true;
                if (!this.panelShowStarEffect.active)
                {
                    ShowNextStar();
                }
            }
            // The ring thresholds nest: a 9 raises count9Ring only, a 10 or 11 raises the 9-ring
            // and 10-ring counters, and 12 or more also raises countHitBullEye.
            if (score >= 9)
            {
                this.count9Ring++;
                // Uses == rather than >=, so the star for a goal is queued only on the shot that
                // reaches the target count exactly, not on later hits. A target of 0 disables the
                // goal.
                if (((GameVar.dataLevel.target9Count > 0) && (GameVar.dataLevel.target9Count == this.count9Ring)) && (this.pendingTop < 10))
                {
                    this.pendingArray[this.pendingTop++] = STAR_TYPE_9_RING;
                    if (!this.panelShowStarEffect.active)
                    {
                        ShowNextStar();
                    }
                }
            }
            if (score >= 10)
            {
                this.count10Ring++;
                if (((GameVar.dataLevel.target10Count > 0) && (GameVar.dataLevel.target10Count == this.count10Ring)) && (this.pendingTop < 10))
                {
                    this.pendingArray[this.pendingTop++] = STAR_TYPE_10_RING;
                    if (!this.panelShowStarEffect.active)
                    {
                        ShowNextStar();
                    }
                }
                // Bull's-eye hits are counted only inside the score >= 10 branch. A score of 12
                // passes all three checks and can queue three stars from one shot.
                if (score >= 12)
                {
                    this.countHitBullEye++;
                    if (((GameVar.dataLevel.bullEyeCount > 0) && (GameVar.dataLevel.bullEyeCount == this.countHitBullEye)) && (this.pendingTop < 10))
                    {
                        this.pendingArray[this.pendingTop++] = STAR_TYPE_HIT_BULLEYE;
                        if (!this.panelShowStarEffect.active)
                        {
                            ShowNextStar();
                        }
                    }
                }
            }
            // Bonus bullets are given only while the navigator is not equipped. A score of exactly
            // 10 where IsTargetCenterShoot holds gives 2 bullets; any other 9 or more gives 1, so
            // a 12 gives 1.
            if (!this.playerAiming.HasEquipNavigator())
            {
                if ((score == 10) && this.playerAiming.IsTargetCenterShoot())
                {
                    this.AddArrow(2);
                    arrowAdded = true;
                }
                else if (score >= 9)
                {
                    this.AddArrow(1);
                    arrowAdded = true;
                }
            }
        }
        
        // Locks aiming until CheckGameEnd (or a panel) turns touch back on, so no second shot
        // starts during the delay.
        touchable = false;

        // With a bonus the check waits 2 s instead of 1.5 s; the bonus hint from AddArrow itself
        // appears only after 1 s.
        if (!arrowAdded)
        {
            Invoke("CheckGameEnd", 1.5f);
        }
        else
        {
            Invoke("CheckGameEnd", 2f);
        }
    }
    /// <summary>
    /// Registers this controller as the static instance and input delegate, caches components, and
    /// runs the global initialisers. Unity calls Awake before OnEnable, so the level tables and
    /// GameVar are ready when OnEnable calls LoadLevel.
    /// </summary>
    private void Awake()
    {
        _instance = this;
        this.inputManager.AddGameSceneInputDelegate(this);
        this.playerAiming = this.playerTransform.GetComponent<PlayerAiming>();
        this.arrowMaxSpriteAction = this.arrowMaxSprite.GetComponent<TweenPosition>();
        this.textVSOnlineGameOverCoin = this.panelVSOnlineGameOver.Find("btCoin/Label").GetComponent<UILabel>();
        // Loads the level tables and sets up GlobalDefine and GameVar. LoadLevel later reads
        // GameVar.gameMode and the level data these set up.
        LevelLoader.LoadLevels();
        GlobalDefine.init();
        GameVar.init();
        GameHelper.getInstance().SetGameController(this);
        this.InitButtonIds();
        // Stores the hand's starting local position as the centre point for the circling animation
        // in Update.
        this.tutorialHandPos = this.tutorialHand.transform.localPosition;
        Platform.HideFeatureView();
        this.playerChangeEquipmentMale.bows = this.bowMaterials;
        this.playerChangeEquipmentFemale.bows = this.bowMaterials;
		
        MusicManager.GetInstance().ChangeMusic();
        isFirstShoot = true;
        RiseSdk.Instance.ShowBanner(4);
        
        curItemSelectedIdx = 0;
        InitItemsValue();
    }

    /// <summary>
    /// Refreshes the no-wind and zoom counters from GameVar and closes the in-game shop dialog.
    /// Every purchase and item use goes through here, so each of them also closes that dialog.
    /// </summary>
    private void InitItemsValue()
    {
        no_wind_count.GetComponent<UILabel>().text = "" + GameVar.item_num_no_wind;
        zoom_count.GetComponent<UILabel>().text = "" + GameVar.item_num_zoom;

        dialogWarningShop.SetActive(false);
    }

    /// <summary>
    /// Closes the banner shown in Awake and OnEnable; OnDestroy calls it.
    /// </summary>
    private void Destory()
    {
        RiseSdk.Instance.CloseBanner();
    }

    /// <summary>
    /// Lets a lost single-player run continue: it closes the game-over panel, clears isGameOver and
    /// adds 2 bullets and 2 shots under the cap.
    /// </summary>
    public void ReviveGame()
    {
        ShowPanel(Panels.PANEL_GAME_OVER, false);
        this.isGameOver = false;
        this.arrowCountPlayer0 += 2;
        this.countTotalShoot += 2;
    }

    /// <summary>
    /// Applies the bow to the male and the female model together, so either character shows the
    /// same bow. A request equal to bowIndex is skipped.
    /// </summary>
    private void ChangeBow(int bowIndex)
    {
        if (bowIndex != this.bowIndex)
        {
            this.playerChangeEquipmentFemale.ChangeBow(bowIndex);
            this.playerChangeEquipmentMale.ChangeBow(bowIndex);
        }
    }

    /// <summary>
    /// Requests a move to a new GameState. It returns false when the controller is already in, or
    /// already heading to, that state. Otherwise it records the target and starts CHANGESTATE,
    /// which applies it on the next frame; if two different states are requested in one frame, both
    /// coroutines apply the later one.
    /// </summary>
    public bool ChangeState(GameState state)
    {
        if ((this.arrowState == state) || (this.arrowChangeToState == state))
        {
            return false;
        }
        this.arrowChangeToState = state;
        base.StartCoroutine(this.CHANGESTATE());
        return true;
    }

    /// <summary>
    /// Replaces the tutorial text only while a tutorial is on screen, so calls during normal play
    /// do nothing.
    /// </summary>
    public void SetTutorialText(string _text)
    {
        if (this.tutorialText.gameObject.active)
        {
            this.tutorialText.text = _text;
            this.tutorialText.MakePixelPerfect();
            this.tutorialHand.gameObject.SetActiveRecursively(true);
        }
    }

    /// <summary>
    /// Applies arrowChangeToState one frame after ChangeState and runs that state's entry work:
    /// tutorial steps, the buy tutorial, aiming reset, or the dead-state timer. ShowEffectStatus is
    /// then called for every state.
    /// </summary>
    private System.Collections.IEnumerator CHANGESTATE()
    {
        // The one-frame wait means arrowState still holds the old state for the rest of the frame
        // that called ChangeState; IsInState covers this gap by also checking arrowChangeToState.
        yield return null;
        this.arrowState = this.arrowChangeToState;
        switch (this.arrowState)
        {
            case GameState.Prepare:
                this.playerAnimation.PlayAnimation(PlayerAnimation.animation_prepare);
                this.effectShadow.SetActiveRecursively(false);
                break;

            case GameState.Idle:

                // Step 1 of the operating tutorial takes priority. The buy tutorial is considered
                // only when that step is not due.
                if (this.tutorialText.gameObject.active && !GameVar.IsTutorialOperateShowed(1))
                {
                    this.tutorialText.text = Var.tutorialText[1];
                    this.tutorialText.MakePixelPerfect();
                    this.tutorialHand.gameObject.SetActiveRecursively(true);
                }
                else if ((GameVar.gameMode == GameMode.SinglePlayer) && ((GameVar.levelBig == 0) && !this.isBuyTutorialShow))
                {
                    this.isBuyTutorialShow = true;
                    // Flat level number. Because levelBig is 0 here it equals levelSmall. Example:
                    // levelSmall 12 shows the item-0 hint if it was never shown; on a later level
                    // with levelSmall 13 the item-1 hint follows. Item 0 is always offered before
                    // item 1.
                    int level = (GameVar.levelBig * 30) + GameVar.levelSmall;
                    if (((level >= 12) && !GameVar.IsTutorialBuyShowed(0)) )
                    {
                        GameVar.SetTutorialBuyShowed(0);
                        this.panelTutorial.SetActiveRecursively(true);
                        string text = GameVar.item_des[0];
                        // The item text holds literal backslash-n sequences, which are turned into
                        // real line breaks for the label.
                        this.panelTutorial.transform.Find("Sprite/Label").GetComponent<UILabel>().text = text.Replace("\\n", "\n");
                        Transform hand2 = this.panelTutorial.transform.Find("panel/Hand2").transform;
                        hand2.gameObject.SetActive(false);
                        Transform hand = this.panelTutorial.transform.Find("panel/Hand").transform;
                        hand.gameObject.SetActive(true);
                    }
                    else if ((level >= 13) && !GameVar.IsTutorialBuyShowed(1))
                    {
                        GameVar.SetTutorialBuyShowed(1);
                        this.panelTutorial.SetActiveRecursively(true);
                        string text = GameVar.item_des[1];
                        this.panelTutorial.transform.Find("Sprite/Label").GetComponent<UILabel>().text = text.Replace("\\n", "\n");
                        Transform hand2 = this.panelTutorial.transform.Find("panel/Hand2").transform;
                        hand2.gameObject.SetActive(true);
                        Transform hand = this.panelTutorial.transform.Find("panel/Hand").transform;
                        hand.gameObject.SetActive(false);
                    }
                }
                this.effectShadow.SetActiveRecursively(false);
                this.playerAiming.Reset();
                break;

            case GameState.StartTouching:
            case GameState.Touching:
                // On the first Touching while tutorial step 2 is still open, step 0 is marked done
                // and MultiTargetMgr's aim-centre helper is switched on.
                if ((this.arrowState == GameState.Touching) && !GameVar.IsTutorialOperateShowed(2))
                {
                    GameVar.SetTutorialOperateShowed(0);
                    MultiTargetMgr.Instance.SetAimCenterJiaoChengActive(true);
                }
                // Shows tutorial step 2's text only while the tutorial is visible, step 0 is
                // recorded and step 2 is not yet done.
                if ((this.tutorialText.gameObject.active && GameVar.IsTutorialOperateShowed(0))
                    && ((this.arrowState == GameState.Touching) && !GameVar.IsTutorialOperateShowed(2)))
                {
                    this.tutorialText.text = Var.tutorialText[2];
                    this.tutorialText.MakePixelPerfect();
                    this.tutorialHand.gameObject.SetActiveRecursively(true);
                }
                if (this.textTips.gameObject.active)
                {
                    this.textTips.gameObject.SetActiveRecursively(false);
                }
                this.effectShadow.SetActiveRecursively(false);
                break;

            case GameState.Flying:
                // The arrow is in flight, so an open tutorial is closed and both the general
                // tutorial and step 2 are marked as seen.
                if (this.tutorialText.gameObject.active)
                {
                    this.tutorialText.gameObject.SetActiveRecursively(false);
                    this.tutorialHand.gameObject.SetActiveRecursively(false);
                    this.tutorialHandBg.gameObject.SetActiveRecursively(false);
                    GameVar.SetTutorialShowed();
                    GameVar.SetTutorialOperateShowed(2);
                }
                this.effectShadow.SetActiveRecursively(false);
                break;

            case GameState.Dead:
                // Starts the count that Update uses to move the camera back timeDeadShow seconds
                // after the shot.
                this.timer = 0f;
                break;
        }
        // Every state change refreshes the equipment buttons and effects, because ShowEffectStatus
        // depends on arrowState.
        ShowEffectStatus();
    }

    /// <summary>
    /// Runs through Invoke after each shot (and from the VS flow) to decide what happens next. It
    /// handles, in order: the end of a help-button tutorial, the one-time distance warning, the
    /// online result, the VS turn logic, and the single-player, Reward and Gift end conditions.
    /// </summary>
    public void CheckGameEnd()
    {
        // A tutorial opened from the help button ends after its first shot with the tutorial-over
        // warning. Its cancel button (BUTTON_DIALOG_WARN_CANCEL) then loads scene 0 with NEXTSCENE
        // 1.
        if (GameHelper.isTutorialFromHelpButton)
        {
            this.warnType = Var.WARN_TUTORIAL_OVER;
            ShowPanel(Panels.PANEL_WARNING, true);
            GameHelper.isTutorialFromHelpButton = false;
            GameVar.SetTutorialShowed();
            GameVar.SetTutorialOperateShowed(2);
        }
        else
        {
            // The distance warning needs xscore to be -1 and PlayerAiming to report that range is
            // too short, and it is shown once per level.
            if ((this.xscore == -1) && (!this.isDialogDistanceWarnShow && playerAiming.IsDistanceNotEnough()))
            {
                this.warnType = Var.WARN_DISTANCE_PROBLEM;
                ShowPanel(Panels.PANEL_WARNING, true);
                this.isDialogDistanceWarnShow = true;
            }
            // In online play the server result in GameVar.gameResult ends the match; -1 means no
            // result yet. The panel check stops repeated calls from saving rewards twice.
            if (GameVar.gameMode == GameMode.VsOnline)
            {
                if ((GameVar.gameResult != -1) && (!this.panelVSOnlineGameOver.gameObject.active))
                {
                    // Resets the time scale in case a pause panel had slowed it, so the result
                    // animations run at normal speed.
                    Time.timeScale = 1f;
                    if (this.dialogProfile.gameObject.active)
                    {
                        GameHelper.DismissDialog(this.dialogProfile);
                    }
                    if (GameVar.gameResult == Var.PVP_RESULT_WIN)
                    {
                    	ItemManager.Instance().SetReward(GameVar.RewardCoin, GameVar.RewardExp);
                    }
                    ShowPanel(Panels.PANEL_VS_ONLINE_GAMEOVER, true);
                    GameVar.pvpTimes++;
                    if (GameVar.gameResult == Var.PVP_RESULT_WIN)
                    {
						GameVar.SaveCoins(GameVar.RewardCoin);
                        // Reads the stored total experience before and after adding the reward, so
                        // a level-up can be detected by comparing ItemManager.GetLevelFromExp for
                        // both values.
                        string expTotalBefore = PlayerPrefs.GetString("expTotal_");
                        int before = ItemManager.GetLevelFromExp(int.Parse(expTotalBefore));

                        GameVar.SaveExp(GameVar.RewardExp);
						
                        string expTotalAfter = PlayerPrefs.GetString("expTotal_");
                        int after = ItemManager.GetLevelFromExp(int.Parse(expTotalAfter));
                        // An ad is shown only when the reward moves the player up at least one
                        // level.
                        if (after > before)
                        {
                        	RiseSdk.Instance.ShowAd("custom");
                        	HomeKey.handAd=true;
						}
                        GameVar.pvpWinTimes++;
                    }
                    GameVar.SavePvpTimes();
                }
            }
            else if (GameVar.gameMode == GameMode.Vs)
            {
                // On the local VS turn, input is unlocked and nothing else happens while bullets
                // remain, so the player keeps shooting.
                if (this.playerCurrent == 0)
                {
                    touchable = true; 
                    if (this.arrowCountPlayer0 <= 0)
                    {
                        // When the player runs out of bullets, the buy offer comes first. If it
                        // was already shown, the turn passes to the AI: the bow is set from the
                        // difficulty, player 1 becomes active, the on-screen score restarts at 0,
                        // arrows are cleared and the turn banner opens.
                        if (!this.isPanelBuyShowed)
                        {
                            ShowPanel(Panels.PANEL_BUY, true);
                        }
                        else
                        {
                            ChangeBow(GameVar.DifficultyGet());
                            this.playerCurrent = 1;
                            this.scoreCurrent = 0f;
                            this.isOpponentFirstShoot = true;
                            playerAiming.DestroyAndDestoryArrows();
                            ShowPanel(Panels.PANEL_VS, true);
                        }
                    }
                }
                else if (this.arrowCountPlayer1 <= 0) //游戏结束
                {
                    // The AI has used its last bullet, so the match result panel opens.
                    ShowPanel(Panels.PANEL_GAME_OVER_VS, true);
                }
                else
                {
                    // The AI still has bullets, so its next simulated shot is fired directly,
                    // without showing the turn banner again.
                    this.PanelVSDismissOnFinish();
                }
            }
            else
            {
                touchable = true; 
                // Single player checks the shot cap before the bullet count. Example: with
                // arrowCountMax 10 the level ends after 10 shots even if bullets remain, and those
                // bullets become 10 points each in AddExtraScore.
                if ((GameVar.gameMode == GameMode.SinglePlayer) && (this.countTotalShoot <= 0))
                {
                    // Below the required score when the cap runs out is a loss, with no buy offer.
                    if (this.scoreTotalPlayer0 < GameVar.dataLevel.scoreTarget) //小于需求分数，游戏结束
                    {
                        ShowPanel(Panels.PANEL_GAME_OVER, true);
                    }
                    else //达到游戏分数的情况
                    {
                        // The miss star is awarded only when the level sets a miss limit and
                        // countMiss is at most that limit, checked once at the end of the level.
                        if (GameVar.dataLevel.missCount > 0 )
                        {
                            if(this.countMiss <= GameVar.dataLevel.missCount && this.pendingTop < 10)
                            {
                                this.pendingArray[this.pendingTop++] = STAR_TYPE_MISS;
                                if (!this.panelShowStarEffect.active)
                                {
                                    ShowNextStar();
                                }
                            }
                        }
                        // Locks input and marks the game over before the bonus countdown, so no
                        // shot can be taken while AddExtraScore runs.
                        touchable = false;
                        isGameOver = true;
                        AddExtraScore();
                    }
                }
                else if (this.arrowCountPlayer0 <= 0) //箭法用完的情况
                {
                    // Reward and Gift levels end at once when bullets run out; they never show the
                    // buy offer.
                    if (GameVar.gameMode == GameMode.Reward || GameVar.gameMode == GameMode.Gift)
                    {
                        ShowPanel(Panels.PANEL_GAME_OVER, true);
                    }
                    else if (this.isPanelBuyShowed || this.scoreTotalPlayer0 >= GameVar.dataLevel.scoreTarget)
                    {
                        ShowPanel(Panels.PANEL_GAME_OVER, true);
                    }
                    else
                    {
                        ShowPanel(Panels.PANEL_BUY, true);
                    }
                }
                else if (GameVar.gameMode == GameMode.Reward || GameVar.gameMode == GameMode.Gift)
                {
                    // Reward and Gift levels also end when PlayerAiming reports no balloons left,
                    // even with bullets in hand.
                    if (this.playerAiming.GetBalloonCount() <= 0)
                    {
                        ShowPanel(Panels.PANEL_GAME_OVER, true);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Closes the warning dialog whatever the dialog_id is.
    /// </summary>
    public void DismissDialog(int dialog_id)
    {
        this.ShowPanel(Panels.PANEL_WARNING, false);
    }

    public int GetRewardCoinScale()
    {
        return this.rewardCoinScale;
    }

    public bool HandleKeyDownEvent(KeyCode keyCode)
    {
        return true;
    }

    public bool HandleKeyEvent(KeyCode keyCode)
    {
        return true;
    }

    /// <summary>
    /// Handles a key release, such as the back key, by closing the top-most panel or opening pause.
    /// It returns true when the key was consumed and false while an arrow is flying or nothing
    /// applied.
    /// </summary>
    public bool HandleKeyUpEvent(KeyCode keyCode)
    {
        // Online play checks its own panels first. When no warning is open it asks whether to
        // leave the match and stops there. The other online cases fall through to the general
        // checks below.
        if (GameVar.gameMode == GameMode.VsOnline)
        {
            if (this.panelVSOnlineGameOver.gameObject.active)
            {
                this.OnButtonClick((int)ButtonIds.BUTTON_VSONLINE_BACK);
            }
            else if (this.dialogProfile.gameObject.active)
            {
                this.ShowPanel(Panels.PANEL_DIALOG_PROFILE, false);
            }
            else if (!this.dialogWarning.gameObject.active)
            {
                this.warnType = Var.WARN_LEAVE_ONLINE_GAME;
                this.ShowPanel(Panels.PANEL_WARNING, true);
                return true;
            }
        }
        // While touchable is false (for example between a shot and CheckGameEnd) the key is not
        // handled and false is returned.
        if (touchable)
        {
            if (arrowState == GameState.Flying)
            {
                return false;
            }

            // The order of these checks is the priority of overlapping panels: the buy tutorial,
            // rate, buy bullets, pause, begin, profile, the two game-over panels, purchase, and
            // then the warning dialog. Some are closed and some only swallow the key.
            if (this.panelTutorial.active)
            {
                return true;
            }

            if (this.panelRate.gameObject.active)
            {
                this.OnButtonClick((int)ButtonIds.BUTTON_DIALOG_RATE_LATER);
                return true;
            }
            if (this.panelBuyCoins.gameObject.active)
            {
                this.OnButtonClick((int)ButtonIds.BUTTON_BUYCOINS_CANCEL);
                return true;
            }
            if (this.panelGamePaused.gameObject.active)
            {
                this.ShowPanel(Panels.PANEL_GAME_PAUSED, false);
                return true;
            }
            if (this.panelGameBegin.gameObject.active)
            {
                this.ShowPanel(Panels.PANEL_GAME_BEGIN, false);
                return true;
            }
            if (this.dialogProfile.gameObject.active)
            {
                this.ShowPanel(Panels.PANEL_DIALOG_PROFILE, false);
                return true;
            }
            if (this.panelGameOverVS.gameObject.active)
            {
                return true;
            }
            if (this.panelGameOver.gameObject.active)
            {
                return true;
            }
            if (this.panelPurchase.gameObject.active)
            {
                this.ShowPanel(Panels.PANEL_PURCHASE, false);
                return true;
            }
            if (this.dialogWarning.gameObject.active)
            {
                return true;
            }
                       
            // With no panel open, the key opens the pause panel, except in the Dead and
            // CameraMoveBack states and while already paused. The Flying state was already
            // excluded above.
            if (!this.paused && (arrowState != GameState.Flying) && (arrowState != GameState.Dead) && (arrowState != GameState.CameraMoveBack))
            {
                this.ShowPanel(Panels.PANEL_GAME_PAUSED, true);
                return true;
            }
        }
        // Reached when touch is locked or pause was not allowed, so the caller may handle the key
        // itself.
        return false;
    }

    /// <summary>
    /// Passes touches to PlayerAiming only while touch is allowed and no blocking panel is up. It
    /// returns true in every case.
    /// </summary>
    public bool HandleTouchEvent()
    {
        if ((this.playerAiming != null) && (touchable && !HasPanelActive()))
        {
            this.playerAiming.HandleTouchEvent();
        }
        return true;
    }

    /// <summary>
    /// True when any of seven panels is active and not in its dismiss animation: begin, buy
    /// bullets, game over, pause, VS game over, warning and rate. A panel that is still fading out
    /// does not count, so aiming can start again during the fade. Purchase, profile and the online
    /// panels are not part of this check.
    /// </summary>
    private bool HasPanelActive()
    {
        return ((((this.panelGameBegin.gameObject.active && !this.panelGameBegin.GetComponent<DialogDismissListener>().IsDismissing())
                 || (this.panelBuyCoins.gameObject.active && !this.panelBuyCoins.GetComponent<DialogDismissListener>().IsDismissing()))
                || ((this.panelGameOver.gameObject.active && !this.panelGameOver.GetComponent<DialogDismissListener>().IsDismissing())
                    || (this.panelGamePaused.gameObject.active && !this.panelGamePaused.GetComponent<DialogDismissListener>().IsDismissing())))
               || (((this.panelGameOverVS.gameObject.active && !this.panelGameOverVS.GetComponent<DialogDismissListener>().IsDismissing())
                    || (this.dialogWarning.gameObject.active && !this.dialogWarning.GetComponent<DialogDismissListener>().IsDismissing()))
                   || (this.panelRate.active && !this.panelRate.GetComponent<DialogDismissListener>().IsDismissing())));
    }

    public void HideScoreBoard()
    {
        this.ShowScoreBoard(false);
    }

    public void HideTips()
    {
        this.textTips.gameObject.SetActiveRecursively(false);
    }

    /// <summary>
    /// Connects each button object, found by its path in the scene hierarchy, to a ButtonIds value
    /// that OnButtonClick handles. The paths must match the child names; a renamed child makes
    /// Transform.Find return null.
    /// </summary>
    private void InitButtonIds()
    {


        GameHelper.InitButtonClickListener(this.buttonRevive, ButtonIds.BUTTON_REVIVE, this);
        GameHelper.InitButtonClickListener(this.panelGameBegin.transform.Find("panel/BtOK"), ButtonIds.BUTTON_GAMESTART_OK, this);
        GameHelper.InitButtonClickListener(this.panelBuyCoins.transform.Find("panel/BtOK"), ButtonIds.BUTTON_BUYCOINS_OK, this);
        GameHelper.InitButtonClickListener(this.panelBuyCoins.transform.Find("panel/BtClose"), ButtonIds.BUTTON_BUYCOINS_CANCEL, this);
        // The win, lose and reward variants of the game-over panel each have their own buttons but
        // share the same ids, so one case in OnButtonClick serves all three.
        GameHelper.InitButtonClickListener(this.panelGameOver.transform.Find("panel/reward/BtMenu"), ButtonIds.BUTTON_GAMEOVER_MENU, this);
        GameHelper.InitButtonClickListener(this.panelGameOver.transform.Find("panel/lose/BtMenu"), ButtonIds.BUTTON_GAMEOVER_MENU, this);
        GameHelper.InitButtonClickListener(this.panelGameOver.transform.Find("panel/win/BtMenu"), ButtonIds.BUTTON_GAMEOVER_MENU, this);
        GameHelper.InitButtonClickListener(this.panelGameOver.transform.Find("panel/reward/BtNext"), ButtonIds.BUTTON_GAMEOVER_NEXT, this);
        GameHelper.InitButtonClickListener(this.panelGameOver.transform.Find("panel/win/BtNext"), ButtonIds.BUTTON_GAMEOVER_NEXT, this);
        GameHelper.InitButtonClickListener(this.panelGameOver.transform.Find("panel/lose/BtRetry"), ButtonIds.BUTTON_GAMEOVER_RETRY, this);
        GameHelper.InitButtonClickListener(this.panelGameOver.transform.Find("panel/win/BtRetry"), ButtonIds.BUTTON_GAMEOVER_RETRY, this);
        GameHelper.InitButtonClickListener(this.panelGameOver.transform.Find("panel/reward/BtRetry"), ButtonIds.BUTTON_GAMEOVER_RETRY, this);
        GameHelper.InitButtonClickListener(this.panelGamePaused.transform.Find("panelVS/BtResume"), ButtonIds.BUTTON_GAMEPAUSED_RESUME, this);
        GameHelper.InitButtonClickListener(this.panelGamePaused.transform.Find("panelVS/BtRetry"), ButtonIds.BUTTON_GAMEPAUSED_RETRY, this);
        GameHelper.InitButtonClickListener(this.panelGamePaused.transform.Find("panelVS/BtMenu"), ButtonIds.BUTTON_GAMEPAUSED_MENU, this);
        GameHelper.InitButtonClickListener(this.panelGamePaused.transform.Find("panelVS/btMusic"), ButtonIds.BUTTON_MUSIC, this);
        GameHelper.InitButtonClickListener(this.panelGamePaused.transform.Find("panelVS/btSound"), ButtonIds.BUTTON_SOUND, this);
        GameHelper.InitButtonClickListener(this.panelGamePaused.transform.Find("panelNormal/BtResume"), ButtonIds.BUTTON_GAMEPAUSED_RESUME, this);
        GameHelper.InitButtonClickListener(this.panelGamePaused.transform.Find("panelNormal/BtRetry"), ButtonIds.BUTTON_GAMEPAUSED_RETRY, this);
        GameHelper.InitButtonClickListener(this.panelGamePaused.transform.Find("panelNormal/BtMenu"), ButtonIds.BUTTON_GAMEPAUSED_MENU, this);
        GameHelper.InitButtonClickListener(this.panelGamePaused.transform.Find("panelNormal/btMusic"), ButtonIds.BUTTON_MUSIC, this);
        GameHelper.InitButtonClickListener(this.panelGamePaused.transform.Find("panelNormal/btSound"), ButtonIds.BUTTON_SOUND, this);
        GameHelper.InitButtonClickListener(this.panelGameOverVS.transform.Find("panel/BtMenu"), ButtonIds.BUTTON_GAMEOVERVS_MENU, this);
        GameHelper.InitButtonClickListener(this.panelGameOverVS.transform.Find("panel/BtNext"), ButtonIds.BUTTON_GAMEOVERVS_NEXT, this);
        GameHelper.InitButtonClickListener(this.panelGameOverVS.transform.Find("panel/BtRetry"), ButtonIds.BUTTON_GAMEOVERVS_RETRY, this);
        GameHelper.InitButtonClickListener(this.buttonPause, ButtonIds.BUTTON_GAMEPAUSE, this);
        GameHelper.InitButtonClickListener(this.buttonNavigator, ButtonIds.BUTTON_NAVIGATOR, this);
        GameHelper.InitButtonClickListener(this.buttonStabiliser, ButtonIds.BUTTON_STABILISER, this);
        GameHelper.InitButtonClickListener(this.panelGameOver.transform.Find("panel/win/panelBuy/btcoin"), ButtonIds.BUTTON_GAMEOVER_COIN, this);
        GameHelper.InitButtonClickListener(this.panelGameOver.transform.Find("panel/win/panelBuy/btshop"), ButtonIds.BUTTON_GAMEOVER_SHOP, this);
        GameHelper.InitButtonClickListener(this.panelGameOver.transform.Find("panel/lose/panelBuy/btcoin"), ButtonIds.BUTTON_GAMEOVER_COIN, this);
        GameHelper.InitButtonClickListener(this.panelGameOver.transform.Find("panel/lose/panelBuy/btshop"), ButtonIds.BUTTON_GAMEOVER_SHOP, this);
        GameHelper.InitButtonClickListener(this.panelGameOver.transform.Find("panel/reward/panelBuy/btcoin"), ButtonIds.BUTTON_GAMEOVER_COIN, this);
        GameHelper.InitButtonClickListener(this.panelGameOver.transform.Find("panel/reward/panelBuy/btshop"), ButtonIds.BUTTON_GAMEOVER_SHOP, this);
        GameHelper.InitButtonClickListener(this.panelGameOverVS.transform.Find("panel/panelBuy/btcoin"), ButtonIds.BUTTON_GAMEOVER_COIN, this);
        GameHelper.InitButtonClickListener(this.panelGameOverVS.transform.Find("panel/panelBuy/btshop"), ButtonIds.BUTTON_GAMEOVER_SHOP, this);
        GameHelper.InitButtonClickListener(this.dialogWarning.transform.Find("panel/BtOK"), ButtonIds.BUTTON_DIALOG_WANR_OK, this);
        GameHelper.InitButtonClickListener(this.dialogWarning.transform.Find("panel/BtClose"), ButtonIds.BUTTON_DIALOG_WARN_CANCEL, this);
        // The warning dialog has two close buttons, one inside "panel" and one at its root, both
        // mapped to the cancel id.
        GameHelper.InitButtonClickListener(this.dialogWarning.transform.Find("BtClose"), ButtonIds.BUTTON_DIALOG_WARN_CANCEL, this);
        GameHelper.InitButtonClickListener(this.dialogWarningShop.transform.Find("panel/BtClose"), ButtonIds.BUTTON_DIALOG_SHOP_CLOSE, this);
        GameHelper.InitButtonClickListener(this.dialogWarningShop.transform.Find("panel/Pay"), ButtonIds.BUTTON_DIALOG_SHOP_PAY, this);
        GameHelper.InitButtonClickListener(this.panelRate.transform.Find("bg/btRate"), ButtonIds.BUTTON_DIALOG_RATE_OK, this);
        GameHelper.InitButtonClickListener(this.panelRate.transform.Find("bg/btLater"), ButtonIds.BUTTON_DIALOG_RATE_LATER, this);
        GameHelper.InitButtonClickListener(this.panelBuyArrow, ButtonIds.BUTTON_BUYARROWPANEL, this);
        GameHelper.InitButtonClickListener(this.buttonScoreBoard, ButtonIds.BUTTON_SCORE_BOARD, this);
        GameHelper.InitButtonClickListener(this.panelScoreBoard.transform.Find("hide"), ButtonIds.BUTTON_SCORE_BOARD_PANEL, this);
        GameHelper.InitButtonClickListener(this.panelVSOnlineGameOver, ButtonIds.BUTTON_VSONLINE_BACK, this);
        GameHelper.InitButtonClickListener(this.panelVSOnlineGameOver.Find("btBack"), ButtonIds.BUTTON_VSONLINE_BACK, this);
        GameHelper.InitButtonClickListener(this.panelVSOnlineGameOver.Find("btRematch"), ButtonIds.BUTTON_VSONLINE_REMATCH, this);
        GameHelper.InitButtonClickListener(this.panelVSOnlineGameOver.Find("btShop"), ButtonIds.BUTTON_VSONLINE_SHOP, this);
        GameHelper.InitButtonClickListener(this.panelVSOnlineGameOver.Find("btCoin"), ButtonIds.BUTTON_VSONLINE_COIN, this);
        GameHelper.InitButtonClickListener(this.panelVSOnlineRematch.Find("panel/BtOK"), ButtonIds.BUTTON_VSONLINE_ACCEPT, this);
        GameHelper.InitButtonClickListener(this.panelVSOnlineRematch.Find("panel/BtClose"), ButtonIds.BUTTON_VSONLINE_REJECT, this);

        // Shop slot buttons get consecutive ids starting at BUTTON_INGAME_BUY_ITEM1, so slot i
        // maps to BUTTON_INGAME_BUY_ITEM1 + i. showItemCion and showItemBg rely on this to recover
        // the slot.
        for(int i = 0; i < items.Length; i++)
        {
            GameHelper.InitButtonClickListener(items[i], ButtonIds.BUTTON_INGAME_BUY_ITEM1 + i, this);
        }

        GameHelper.InitButtonClickListener(btn_item_pay, ButtonIds.BUTTON_INGAME_BUY_ITEM, this);

        GameHelper.InitButtonClickListener(coinNotEnough.transform.Find("btClose"), ButtonIds.BUTTON_COIN_CLOSE1, this);
        GameHelper.InitButtonClickListener(coinNotEnough.transform.Find("bg/btClose"), ButtonIds.BUTTON_COIN_CLOSE1, this);
        GameHelper.InitButtonClickListener(coinNotEnough.transform.Find("bg/btwatch"), ButtonIds.BUTTON_COIN_WATCH, this);

        GameHelper.InitButtonClickListener(this.uiUpperVSOnline.transform.Find("BtExit"), ButtonIds.BUTTON_PVP_EXIT, this);

        GameHelper.InitButtonClickListener(this.dialogWarningPvp.transform.Find("panel/BtOK"), ButtonIds.BUTTON_PVP_DW_OK, this);
        GameHelper.InitButtonClickListener(this.dialogWarningPvp.transform.Find("panel/BtClose"), ButtonIds.BUTTON_PVP_DW_CLOSE, this);
        GameHelper.InitButtonClickListener(this.dialogWarningPvp.transform.Find("BtClose"), ButtonIds.BUTTON_PVP_DW_CLOSE, this);

        // buttonBreak shares the pause menu's id and therefore leads back to the menu scene in the
        // same way.
        GameHelper.InitButtonClickListener(this.buttonBreak, ButtonIds.BUTTON_GAMEPAUSED_MENU, this);
    }

    /// <summary>
    /// Returns the instance stored in Awake; it is null before any GameController has woken.
    /// </summary>
    public static GameController Instance()
    {
        return _instance;
    }

    public bool IsActive()
    {
        return base.gameObject.active;
    }

    /// <summary>
    /// True when the equipped bow plus arrow cannot reach the target. The AI opponent in local VS
    /// is never flagged.
    /// </summary>
    private bool IsDistanceNotEnough()
    {
        if ((GameVar.gameMode == GameMode.Vs) && (this.playerCurrent == 1))
        {
            return false;
        }
        // Reach is bow distance plus arrow distance plus a margin of 1, compared with the target's
        // world z. Example: 40 + 5 + 1 = 46 against a target at z 50 returns true.
        return ((((Var.bowDistance[GameVar.GetBowEquipIndex()] + Var.arrowDistance[GameVar.GetArrowIndex()]) + 1f) < this.targetTransform.position.z));
    }

    public bool IsGameOver()
    {
        return this.isGameOver;
    }

    public bool IsInState(GameState state)
    {
        return ((this.arrowState == state) || (this.arrowChangeToState == state));
    }

    /// <summary>
    /// Tells the caller whether this shot ends a single-player level; the other modes always return
    /// false. It is true when the shot cap is used up, or when the score is below 9 (so AddScore
    /// gives no bonus bullet) and no bullets are left.
    /// </summary>
    public bool IsLastArrow(int score)
    {
        if (GameVar.gameMode != GameMode.SinglePlayer)
        {
            return false;
        }
        // Example: a score of 8 with arrowCountPlayer0 at 0 is the last shot, but a score of 9 is
        // not, because AddScore will add a bullet.
        return ((this.countTotalShoot <= 0) || ((score < 9) && !(this.arrowCountPlayer0 > 0)));
    }

    public bool IsMyTurn()
    {
        return (this.playerCurrent == 0);
    }

    public float GetTimeCountingDown()
    {
        return this.timeCountingDown;
    }

    public void PVPExitEvent()
    {
        this.warnType = Var.WARN_LEAVE_ONLINE_GAME;
        ShowPanel(Panels.PANEL_WARNING, true);
    }

    /// <summary>
    /// Resets per-level state and sets up the current mode. With loadLevelData true it fetches new
    /// level data; with false it reuses GameVar.dataLevel, which retries use. It then applies
    /// shared setup: bonus bullets, texts, scene, equipment effects and wind.
    /// </summary>
    public void LoadLevel(bool loadLevelData)
    {
        this.panelVSOnlineGameOver.gameObject.SetActiveRecursively(false);
        this.panelVSOnlineRematch.gameObject.SetActiveRecursively(false);
        // sceneType stays -1 only when no mode branch below matches; each branch sets it before
        // SceneManager.SetScene uses it.
        int sceneType = -1;
        this.isGameWin = false;
        this.isShooted = false;
        this.isBuyTutorialShow = false;
        this.isPanelBuyShowed = false;
        this.isDialogDistanceWarnShow = false;
        this.tutorialText.gameObject.SetActiveRecursively(false);
        this.tutorialHand.gameObject.SetActiveRecursively(false);
        this.tutorialHandAngle = 0f;
        this.count10Ring = 0;
        this.count9Ring = 0;
        this.countMiss = 0;
        this.countHitBullEye = 0;
        this.countTotalShoot = 0;
        this.pendingTop = 0;
        this.starScoreShowed = false;
        this.panelShowStarEffect.SetActiveRecursively(false);
        this.panelTutorial.SetActiveRecursively(false);
        this.isGameOver = false;
        // The bow from the saved equipment is applied before the mode setup so PlayerAiming.Init
        // works with the right bow.
        this.playerAiming.ChangeBowIndex(GameVar.GetBowEquipIndex());

        // Online play sets its own UI in OnEnable. Here single player shows the single-score
        // container and the other offline modes show the VS container.
        if (GameVar.gameMode != GameMode.VsOnline)
        {
            if (GameVar.gameMode == GameMode.SinglePlayer)
            {
                this.textScoreSingleContainer.SetActiveRecursively(true);
                this.textScoreVSContainer.gameObject.SetActiveRecursively(false);
            }
            else
            {
                this.textScoreSingleContainer.SetActiveRecursively(false);
                this.textScoreVSContainer.gameObject.SetActiveRecursively(true);
            }
            this.autoMoveBack = true;
        }
        if (GameVar.gameMode == GameMode.SinglePlayer)
        {
            // Single player: bullets come from arrowCount and the shot cap from arrowCountMax. The
            // cap is also stored in countTotalShoot_tempsign so CheckArrowFirst can detect the
            // first shot.
            DataLevel level = !loadLevelData ? GameVar.dataLevel : LevelLoader.getNewLevel(GameVar.levelSmall);
            GameVar.dataLevel = level;
            LogUtils.w("load level big: " + GameVar.levelBig + " small:" + GameVar.levelSmall + "  " + level.arrowCount + "  " + level.arrowCountMax);
            this.arrowCountPlayer0 = level.arrowCount;
            this.arrowCountPlayer1 = level.arrowCount;
            this.countTotalShoot = level.arrowCountMax;
            this.countTotalShoot_tempsign = level.arrowCountMax;
            this.scoreCurrent = 0f;
            this.scoreTotalPlayer0 = 0;
            targetSetPositionTarget.InitPositions(); 
            this.arrowState = GameState.Prepare;
            this.arrowChangeToState = GameState.Prepare;
            this.playerAiming.Init();
            // A help-button tutorial opens the tutorial text directly. Arriving through the Next
            // button opens DialogReady instead of the begin panel, and otherwise the begin panel
            // shows the goals.
            if (GameHelper.isTutorialFromHelpButton && (!GameHelper.isTutorialShowed && !GameVar.IsTutorialOperateShowed(2)))
            {
                this.tutorialText.gameObject.SetActiveRecursively(true);
                this.tutorialText.text = Var.tutorialText[0];
                this.tutorialText.MakePixelPerfect();
            }
            else if (GameVar.PressNextEnterScence)
            {
                DialogReady.init(GameVar.levelSmall);
            }
            else
            {
                ShowPanel(Panels.PANEL_GAME_BEGIN, true);
            }
            // In the level modes the scene is chosen by levelBig. VS always uses scene 1, and
            // online uses contestType - 1.
            sceneType = GameVar.levelBig;
        }
        else if (GameVar.gameMode == GameMode.Gift)
        {
            GameVar.PressNextEnterScence = false;
            LogUtils.w("load level big: " + GameVar.levelBig + " small:" + GameVar.levelSmall);
            DataLevel levelData = !loadLevelData ? GameVar.dataLevel : LevelLoader.getNewLevel(GameVar.levelSmall);
            GameVar.dataLevel = levelData;
            this.arrowCountPlayer0 = levelData.arrowCount;
            this.arrowCountPlayer1 = levelData.arrowCount;
            this.scoreCurrent = 0f;
            this.scoreTotalPlayer0 = 0;
            // InitPositions returns the number of targets placed, which becomes the balloon count
            // that CheckGameEnd watches to end the level.
            playerAiming.SetBalloonCount(targetSetPositionTarget.InitPositions()); 
            this.arrowState = GameState.Prepare;
            this.arrowChangeToState = GameState.Prepare;
            this.playerAiming.Init();


            level_text.text = "" + (GameVar.levelSmall + 1);


            sceneType = GameVar.levelBig;
            // DateTime ticks are 100-nanosecond steps, so dividing by 864000000000 gives whole
            // days since the DateTime epoch.
            int currentTime = (int) (System.DateTime.Now.Ticks / 864000000000L);
            // When today is later than the day stored for this level (key levelBig * 30 +
            // levelSmall), the coin multiplier rises to 10. Finishing the level stores a new day
            // in ShowPanel.
            if (currentTime > GameVar.GetRewardLevelTime(GameVar.levelBig * 30 + GameVar.levelSmall))
            {
                this.rewardCoinScale = 10;
            }
            else
            {
                this.rewardCoinScale = 1;
            }
            ShowNoticeTips(); 
        }
        else if (GameVar.gameMode == GameMode.Reward)
        {
            LogUtils.w("load level big: " + GameVar.levelBig + " small:" + GameVar.levelSmall);
            DataLevel levelData = !loadLevelData ? GameVar.dataLevel : LevelLoader.getNewLevel(GameVar.levelSmall);
            GameVar.dataLevel = levelData;
            this.arrowCountPlayer0 = levelData.arrowCount;
            this.arrowCountPlayer1 = levelData.arrowCount;
            this.scoreCurrent = 0f;
            this.scoreTotalPlayer0 = 0;
            playerAiming.SetBalloonCount(targetSetPositionTarget.InitPositions());
            this.arrowState = GameState.Prepare;
            this.arrowChangeToState = GameState.Prepare;
            this.playerAiming.Init();
            level_text.text = "" + (GameVar.levelSmall + 1);


            sceneType = GameVar.levelBig;
            int currentTime = (int) (System.DateTime.Now.Ticks / 864000000000L);
            if (currentTime > GameVar.GetRewardLevelTime(GameVar.levelBig * 30 + GameVar.levelSmall))
            {
                rewardCoinScale = 10;
            }
            else
            {
                rewardCoinScale = 1;
            }
            ShowNoticeTips();
        }
        else if (GameVar.gameMode == GameMode.Vs)
        {
            // VS loads a challenge level for the chosen difficulty. Both sides get the same
            // bullets, the local side starts, and the game opens directly in Idle with the turn
            // banner.
            DataLevel levelData = !loadLevelData ? GameVar.dataLevel : LevelLoader.GetChallengeLevel(GameVar.DifficultyGet());
            GameVar.dataLevel = levelData;
            this.arrowCountPlayer0 = levelData.arrowCount;
            this.arrowCountPlayer1 = levelData.arrowCount;
            this.playerCurrent = 0;
            scoreCurrent = 0;
            this.scoreTotalPlayer0 = 0;
            this.scoreTotalPlayer1 = 0;
            this.targetSetPositionTarget.InitPositions();
            this.arrowState = GameState.Idle;
            this.arrowChangeToState = GameState.Idle;
            playerAiming.Init();
            ShowPanel(Panels.PANEL_VS, true);
            sceneType = 1;
            ShowNoticeTips();
        }
        else if (GameVar.gameMode == GameMode.VsOnline)
        {
            SetLightMap._instance.setLightmap();
            // Online matches always give each side 5 bullets. StartVsOnlineRound then sets the
            // turn owner, the timer and the bows.
            this.arrowCountPlayer0 = 5;
            this.arrowCountPlayer1 = 5;
            scoreCurrent = 0;
            this.scoreTotalPlayer0 = 0;
            this.scoreTotalPlayer1 = 0;
            sceneType = GameVar.contestType - 1;
            StartVsOnlineRound();
        }
        // Shows countTotalShoot without animation and puts the counter sprite back in its resting
        // position.
        this.UpdateArrowMaxCount(false);
        // Extra bullets from GameVar.GetPartsStatus(0) are added to the local side in every mode
        // except local VS.
        if (GameVar.gameMode != GameMode.Vs)
        {
            int addarrowcount = GameVar.GetPartsStatus(0);
            arrowCountPlayer0 = arrowCountPlayer0 + addarrowcount;
        }
        this.UpdateGameText();
        // The scene is switched before GetEffectCloud is read, so the cloud belongs to the new
        // scene. ResetAirSpeed then gives that cloud the new wind speed.
        SceneManager.Instance().SetScene(sceneType);
        this.sceneCurrentIndex = SceneManager.Instance().GetSceneIndex();
        this.ShowSeagullOrNot(this.sceneCurrentIndex);
        // Navigator and stabiliser last for one level only and are cleared on every load.
        this.playerAiming.SetHasEquipStabilizer(false);
        this.playerAiming.SetHasEquipNavigator(false);
        this.ShowEffectStatus();
        this.sceneEffectCloud = SceneManager.Instance().GetEffectCloud();
        this.ResetAirSpeed();
    }

    /// <summary>
    /// Handles every wired button. It plays the click sound and then acts by id, often by opening
    /// or closing panels through ShowPanel or by loading scene 0 with GameHelper fields that tell
    /// the menu scene what to show.
    /// </summary>
    public void OnButtonClick(int buttonId)
    {
        ButtonIds _buttonId = (ButtonIds) buttonId;
        if (this.soundManager != null)
        {
            this.soundManager.PlaySound(SoundIds.SOUND_BUTTON);
        }
        switch (_buttonId)
        {
            // ShowPanel with PANEL_WARNING and true only sets touchable, because that case is
            // empty, so closing the shop simply hides the shop dialog.
            case ButtonIds.BUTTON_DIALOG_SHOP_CLOSE:
                ShowPanel(Panels.PANEL_WARNING, true);
                dialogWarningShop.SetActive(false);
                break;

            // Closing the begin panel resumes play. The wind arrow animation starts here when the
            // level has wind.
            case ButtonIds.BUTTON_GAMESTART_OK:
                this.ShowPanel(Panels.PANEL_GAME_BEGIN, false);
                if(GameVar.airSpeed != 0)
                {
                    RestTween();
                }
                break;

            // Buys Var.BUY_ARROW_COUNT bullets for Var.BUY_COIN_COST coins. Without enough coins
            // it opens the purchase panel and leaves the buy offer open.
            case ButtonIds.BUTTON_BUYCOINS_OK:
                if (GameVar.GetUserCoins() < Var.BUY_COIN_COST)
                {
                    ShowPanel(Panels.PANEL_PURCHASE, true);
                }
                else
                {
                    this.ShowPanel(Panels.PANEL_BUY, false);
                    this.arrowCountPlayer0 += Var.BUY_ARROW_COUNT;
                    this.UpdateGameText();
                    GameVar.SaveCoins(-Var.BUY_COIN_COST);
                    if (GameVar.gameMode != GameMode.Vs)
                    {
                        if (GameVar.gameMode == GameMode.SinglePlayer)
                        {
                            // The event id is Var.EVENT_LEVEL_BUY_ONE_MORE plus the flat level
                            // index levelBig * 30 + levelSmall.
                            Platform.FlurryLogEvent(Var.EVENT_LEVEL_BUY_ONE_MORE + ((GameVar.levelBig * 30) + GameVar.levelSmall));
                        }
                    }
                    else
                    {
                        Platform.FlurryLogEvent(2010);
                    }
                }
                break;

            // Declining the offer ends the game outside VS. In VS it hands the turn to the AI,
            // repeating the switch from CheckGameEnd.
            case ButtonIds.BUTTON_BUYCOINS_CANCEL:
                this.ShowPanel(Panels.PANEL_BUY, false);
                if (GameVar.gameMode != GameMode.Vs)
                {
                    ShowPanel(Panels.PANEL_GAME_OVER, true);
                }
                else
                {
                    ChangeBow(GameVar.DifficultyGet());
                    this.playerCurrent = 1;
                    this.scoreCurrent = 0f;
                    this.isOpponentFirstShoot = true;
                    playerAiming.DestroyAndDestoryArrows();
                    ShowPanel(Panels.PANEL_VS, true);
                }
                break;

            case ButtonIds.BUTTON_GAMEOVER_MENU:
                this.ShowPanel(Panels.PANEL_GAME_OVER, false);
                GameHelper.NEXTSCENE = 2;
                Application.LoadLevel(0);
                break;

            // Works out the next level and its mode, then reloads scene 0 with NEXTSCENE 3 and
            // PressNextEnterScence set, so LoadLevel opens DialogReady instead of the begin panel.
            case ButtonIds.BUTTON_GAMEOVER_NEXT:

                this.ShowPanel(Panels.PANEL_GAME_OVER, false);
                int levelSmallNext = GameVar.levelSmall + 1;
                GameVar.levelBig = GameVar.getBigLevelIndex(levelSmallNext);
                int nb = GameVar.levelBig;
                // preLevelBig is set to the new big level. ShowPanel(PANEL_GAME_OVER) shows an ad
                // when the two differ.
                GameVar.preLevelBig = GameVar.levelBig;
                DataLevel data = LevelLoader.getNewLevel(levelSmallNext);
                // The map type of the next level picks the mode: 2 is Gift, 1 is Reward, and any
                // other value is single player.
                if (data.mapType == 2)
                {
                    GameVar.gameMode = GameMode.Gift;
                }
                else if (data.mapType == 1)
                {
                    GameVar.gameMode = GameMode.Reward;
                }
                else
                {
                    GameVar.gameMode = GameMode.SinglePlayer;
                }
                GameVar.levelSmall = levelSmallNext;
                GameHelper.NEXTSCENE = 3;
                GameVar.PressNextEnterScence = true;

                Application.LoadLevel(0);

                break;

            // A retry reloads with the current level data (LoadLevel(false)) and resets round
            // targets and the star UI.
            case ButtonIds.BUTTON_GAMEOVER_RETRY:
                this.ShowPanel(Panels.PANEL_GAME_OVER, false);
                isFirstShoot = true;
                this.LoadLevel(false);
                AddNewTarget.Instance.InitRoundTargets();
                ProcessUIStarMgr.Instance.Reset();
                break;

            case ButtonIds.BUTTON_GAMEPAUSED_RESUME:
                this.ShowPanel(Panels.PANEL_GAME_PAUSED, false);
                break;

            case ButtonIds.BUTTON_GAMEPAUSED_RETRY:
                this.ShowPanel(Panels.PANEL_GAME_PAUSED, false);
                this.LoadLevel(false);
                AddNewTarget.Instance.InitRoundTargets();
                ProcessUIStarMgr.Instance.Reset();
                break;

            // menuButtonClickId tells the menu which page to open: 0 after levels and 1 after VS.
            case ButtonIds.BUTTON_GAMEPAUSED_MENU:
                this.ShowPanel(Panels.PANEL_GAME_PAUSED, false);
                if (GameVar.gameMode != GameMode.Vs)
                {
                    GameHelper.menuButtonClickId = 0;
                }
                else
                {
                    GameHelper.menuButtonClickId = 1;
                }
                GameHelper.NEXTSCENE = 2;
                Application.LoadLevel(0);
                break;

            case ButtonIds.BUTTON_GAMEOVERVS_MENU:
                this.ShowPanel(Panels.PANEL_GAME_OVER_VS, false);
                GameHelper.NEXTSCENE = 2; 
                GameHelper.menuButtonClickId = 1;
                Application.LoadLevel(0);
                break;

            case ButtonIds.BUTTON_GAMEOVERVS_NEXT:
                this.ShowPanel(Panels.PANEL_GAME_OVER_VS, false);
                GameHelper.menuButtonClickId = 1;
                GameHelper.NEXTSCENE = 2;
                Application.LoadLevel(0);
                break;

            // A VS retry reloads the same challenge level without resetting round targets or
            // stars.
            case ButtonIds.BUTTON_GAMEOVERVS_RETRY:
                this.ShowPanel(Panels.PANEL_GAME_OVER_VS, false);
                this.LoadLevel(false);
                break;

            // The pause button uses the same conditions as the back key: not already paused and
            // not Flying, Dead or CameraMoveBack.
            case ButtonIds.BUTTON_GAMEPAUSE:
                if (((!this.paused && !this.panelGamePaused.gameObject.active) && (arrowState != GameState.Flying))
                    && ((arrowState != GameState.Dead) && (arrowState != GameState.CameraMoveBack)))
                {
                    this.ShowPanel(Panels.PANEL_GAME_PAUSED, true);
                }
                break;

            // Uses one zoom item if any are left. With none it opens the warning dialog, and that
            // dialog's OK button fills and opens the in-game shop.
            case ButtonIds.BUTTON_NAVIGATOR:
                if (GameVar.item_num_zoom <= 0)
                {
                    // This break leaves before the buy tutorial is hidden, so the tutorial stays
                    // up when the item is missing.
                    dialogWarning.gameObject.SetActiveRecursively(true);
                    break;
                }
                else
                {
                    // Takes one item from storage, turns on the zoom state, refreshes the counters
                    // and shows the hint at once.
                    GameVar.SaveItemZoom(-1);
                    GameVar.isZoomLargeState = true;
                    InitItemsValue();
                    ShowEffectTextHint("ZOOM ADDED !", 0f);
                }
                    if (panelTutorial.activeSelf)
                        panelTutorial.SetActiveRecursively(false);
                break;

            // Same flow as the navigator case, but with no-wind items. Using one also hides the
            // wind direction arrow.
            case ButtonIds.BUTTON_STABILISER:

                if (GameVar.item_num_no_wind <= 0)
                {
                    dialogWarning.gameObject.SetActiveRecursively(true);
                    break;
                }
                else
                {
                    GameVar.SaveItemNoWind(-1);
                    GameVar.isNoWindState = true;
                    airDirection2.gameObject.SetActive(false);
                    InitItemsValue();
                    ShowEffectTextHint("NO WIND !", 0f);
                }
                    if (panelTutorial.activeSelf)
                        panelTutorial.SetActiveRecursively(false);
                break;

            case ButtonIds.BUTTON_GAMEOVER_COIN:
                ShowPanel(Panels.PANEL_PURCHASE, true);
                break;

            // Opens the shop in the menu scene, on the bow tab after a win and on the arrow tab
            // after a loss.
            case ButtonIds.BUTTON_GAMEOVER_SHOP:

                GameHelper.shopFrom = 3;
                GameHelper.NEXTSCENE = 2;
                GameHelper.menuButtonClickId = 2;
                if (this.isGameWin)
                {
                    GameHelper.shopBowIndex = 1;
                    GameHelper.shopButtonId = 0;
                }
                else
                {
                    GameHelper.shopArrowIndex = 1;
                    GameHelper.shopButtonId = 1;
                }
                Application.LoadLevel(0);
                break;

            case ButtonIds.BUTTON_DIALOG_VSUNLOCK_OK:
            case ButtonIds.BUTTON_DIALOG_VSUNLOCK_CLOSE:

                break;

            // Fills the shop dialog with pack sizes and prices from GameVar. The label arrays must
            // be at least as long as GameVar's arrays. It also clears the slot highlights before
            // showing the dialog.
            case ButtonIds.BUTTON_DIALOG_WANR_OK:
                for (int i = 0; i < GameVar.no_wind_num.Length; i++ )
                {
                    label_no_win_num[i].text = "x" + GameVar.no_wind_num[i];
                    label_no_win_price[i].text = "" + GameVar.no_wind_price[i];
                }
                for (int i = 0; i < GameVar.zoom_num.Length; i++)
                {
                    label_zoom_num[i].text = "x" + GameVar.zoom_num[i];
                    label_zoom_price[i].text = "" + GameVar.zoom_price[i];
                }

                for(int i = 0; i < iteam_bg.Length; i++)
                {
                    iteam_bg[i].SetActive(false);
                }
                ShowPanel(Panels.PANEL_WARNING, false);
                dialogWarningShop.SetActive(true);
                break;
                

            // After a finished help tutorial, cancelling returns to the menu scene with NEXTSCENE
            // 1. Other warnings just close.
            case ButtonIds.BUTTON_DIALOG_WARN_CANCEL:
                this.ShowPanel(Panels.PANEL_WARNING, false);
                this.panelBuyArrow.SetActiveRecursively(false);
                if (this.warnType == Var.WARN_TUTORIAL_OVER)
                {
                    GameHelper.NEXTSCENE = 1;
                    Application.LoadLevel(0);
                }
                break;

            case ButtonIds.BUTTON_DIALOG_RATE_OK:
                this.ShowPanel(Panels.PANEL_RATE, false);
                Platform.Rating();
                RiseSdk.Instance.Rate();
                break;

            case ButtonIds.BUTTON_DIALOG_RATE_LATER:
                this.ShowPanel(Panels.PANEL_RATE, false);
                break;

            // Flips the stored music setting and applies it to the pause button icon and to
            // MusicManager.
            case ButtonIds.BUTTON_MUSIC:
            {

                bool musicOn = !GameVar.GetMusicOn();
                GameVar.SetMusicOn(musicOn);
                this.SetMusicButtonStatus(musicOn);
                MusicManager.GetInstance().SetMusicOn(musicOn);
                break;
            }
            case ButtonIds.BUTTON_SOUND:
            {

                bool soundOn = !GameVar.GetSoundOn();
                GameVar.SetSoundOn(soundOn);
                this.SetSoundButtonStatus(soundOn);
                break;
            }
            case ButtonIds.BUTTON_TUTORIAL_BUY_0:
                this.panelTutorial.SetActiveRecursively(false);
                this.playerAiming.SetHasEquipNavigator(true);
                this.ShowEffectStatus();
                break;

            case ButtonIds.BUTTON_TUTORIAL_BUY_1:
                this.panelTutorial.SetActiveRecursively(false);
                this.playerAiming.SetHasEquipStabilizer(true);
                this.ShowEffectStatus();
                break;

            // Equips arrow index 9 through GameVar.SetEquipStatus and PlayerAiming, then closes
            // the buy tutorial and the arrow panel.
            case ButtonIds.BUTTON_TUTORIAL_BUY_2:
                GameVar.SetEquipStatus(1, 9, 2);
                this.panelTutorial.SetActiveRecursively(false);
                this.playerAiming.ChangeArrowIndex(9);
                this.panelBuyArrow.SetActiveRecursively(false);
                this.ShowEffectStatus();
                break;

            case ButtonIds.BUTTON_BUYARROWPANEL:
                this.panelBuyArrow.gameObject.SetActiveRecursively(false);
                break;

            case ButtonIds.BUTTON_SCORE_BOARD:
                this.ShowScoreBoard(true);
                break;

            case ButtonIds.BUTTON_SCORE_BOARD_PANEL:
                this.ShowScoreBoard(false);
                break;
            case ButtonIds.BUTTON_VSONLINE_REMATCH:
                if (GameVar.GetUserCoins() < GameVar.EntryFee)
                {
                    ShowPanel(Panels.PANEL_PURCHASE, true);
                }
                else
                {
                    GameVar.SetMatchResponse(null);
                    ItemManager.Instance().EnterMatch();
                    UIButton rematchButton = this.panelVSOnlineGameOver.Find("btRematch").GetComponent<UIButton>();
                    rematchButton.isEnabled = false;
                }
                break;

            case ButtonIds.BUTTON_VSONLINE_BACK:
                {
                    ItemManager.Instance().ReleaseOpponentData();
                    Application.LoadLevel(1);
                }
                break;

            case ButtonIds.BUTTON_VSONLINE_COIN:
                ShowPanel(Panels.PANEL_PURCHASE, true);
                break;

            case ButtonIds.BUTTON_VSONLINE_SHOP:
                GameHelper.menuButtonClickId = 2;
                GameHelper.shopButtonId = 0;
                GameHelper.shopBowIndex = 1;
                GameHelper.NEXTSCENE = 2;
                Application.LoadLevel(0);
                break;

            case ButtonIds.BUTTON_VSONLINE_ACCEPT:
                GameHelper.DismissDialog(this.panelVSOnlineRematch.gameObject);
                break;

            case ButtonIds.BUTTON_VSONLINE_REJECT:
                this.RejectRematch();
                GameHelper.DismissDialog(this.panelVSOnlineRematch.gameObject);
                break;

            case ButtonIds.BUTTON_HEAD_MINE:
                this.dialogProfile.Init(Var.ID_SELF, null);
                this.dialogProfile.gameObject.SetActiveRecursively(true);
                break;

            case ButtonIds.BUTTON_HEAD_OPPO:
                this.dialogProfile.Init(Var.ID_OPPO, null);
                this.dialogProfile.gameObject.SetActiveRecursively(true);
                break;

            case ButtonIds.BUTTON_VSONLINE_CHAT:
                if (Application.platform != RuntimePlatform.Android)
                {
                    Platform.Instance().TextMessage("hello~");
                }
                else
                {
                    Platform.ShowOriginalDialog(Var.DIALOG_ORIGINAL_CHAT);
                }
                break;

            // Opens the arrow picker and lights the buttons of arrows 1 to 9 that GameVar reports
            // as owned (status 1 or more).
            case ButtonIds.BUTTON_BUYARROW0:
                this.panelBuyArrow.SetActiveRecursively(true);
                GameObject arrowButton;
                for (int i = 1; i < 10; i++)
                {
                    arrowButton = this.panelBuyArrow.transform.Find("btArrow" + i).transform.gameObject;
                    if (arrowButton != null)
                    {
                        if (GameVar.GetArrowStatus(i) >= 1)
                        {
                            arrowButton.transform.Find("light").gameObject.SetActiveRecursively(true);
                        }
                        else
                        {
                            arrowButton.transform.Find("light").gameObject.SetActiveRecursively(false);
                        }
                    }
                }
                break;

            case ButtonIds.BUTTON_BUYARROW1:
            case ButtonIds.BUTTON_BUYARROW2:
            case ButtonIds.BUTTON_BUYARROW3:
            case ButtonIds.BUTTON_BUYARROW4:
            case ButtonIds.BUTTON_BUYARROW5:
            case ButtonIds.BUTTON_BUYARROW6:
            case ButtonIds.BUTTON_BUYARROW7:
            case ButtonIds.BUTTON_BUYARROW8:
            case ButtonIds.BUTTON_BUYARROW9:
                {
                    // The arrow cases are consecutive, so the offset from BUTTON_BUYARROW1 plus 1
                    // is the arrow index. Example: BUTTON_BUYARROW3 gives arrow 3.
                    int aind = (_buttonId - ButtonIds.BUTTON_BUYARROW1) + 1;
                    if (GameVar.GetArrowStatus(aind) >= 1)
                    {

                        GameVar.SetEquipStatus(1, aind, 2);
                        this.playerAiming.ChangeArrowIndex(aind);
                        this.panelBuyArrow.SetActiveRecursively(false);
                        this.ShowEffectStatus();
                    }
                    else
                    {
                        // An unowned arrow opens the warning with warnType 5 + offset, so arrow 1
                        // is 5 and arrow 9 is 13, the range that later maps back to the arrow with
                        // warnType - 5 + 1.
                        this.warnType = 5 + (_buttonId - ButtonIds.BUTTON_BUYARROW1);
                        this.ShowPanel(Panels.PANEL_WARNING, true);
                    }
                    break;
                }

            case ButtonIds.BUTTON_REVIVE:
                break;

            #region ingame buy items
            // A shop slot was tapped: its price and description are shown and its highlight is
            // moved to it. The buy button then uses the remembered slot.
            case ButtonIds.BUTTON_INGAME_BUY_ITEM1:
            case ButtonIds.BUTTON_INGAME_BUY_ITEM2:
            case ButtonIds.BUTTON_INGAME_BUY_ITEM3:
            case ButtonIds.BUTTON_INGAME_BUY_ITEM4:
            case ButtonIds.BUTTON_INGAME_BUY_ITEM5:
            case ButtonIds.BUTTON_INGAME_BUY_ITEM6:
            case ButtonIds.BUTTON_INGAME_BUY_ITEM7:
            case ButtonIds.BUTTON_INGAME_BUY_ITEM8:
                showItemCion((int)_buttonId);
                showItemBg((int)_buttonId);
                
                break;
            #endregion

            case ButtonIds.BUTTON_INGAME_BUY_ITEM:

                BuyInGameItems();
                break;

            case ButtonIds.BUTTON_COIN_CLOSE1:
                coinNotEnough.SetActive(false);
                break;

            case ButtonIds.BUTTON_COIN_CLOSE2:
                coinNotEnough.SetActive(false);
                break;
            case ButtonIds.BUTTON_COIN_WATCH:
                RiseSdk.Instance.ShowRewardAd(203);
                break;

            case ButtonIds.BUTTON_PVP_EXIT:
                dialogWarningPvp.SetActive(true);
                break;

            case ButtonIds.BUTTON_PVP_DW_CLOSE:
                dialogWarningPvp.SetActive(false);
                break;

            case ButtonIds.BUTTON_PVP_DW_OK:
                // Because warnType is set to 100 just before, the chain below reaches the 100
                // branch. It records the scene play count and loads scene 0 with menuButtonClickId
                // 7 and NEXTSCENE 1.
                this.warnType = 100;
                dialogWarningPvp.SetActive(false);
                if (this.warnType != 0)
                {
                    if (this.warnType == 1)
                    {
                        if (GameVar.GetUserCoins() >= Var.partsPrices[2])
                        {
                            GameVar.SaveCoins(-Var.partsPrices[2]);
                            GameVar.SetEquipStatus(2, 2, 2);
                            playerAiming.SetHasEquipStabilizer(true);
                            ShowEffectStatus();
                            Platform.FlurryLogEvent(4001);
                        }
                        else
                        {
                            ShowPanel(Panels.PANEL_PURCHASE, true);
                        }
                        break;
                    }
                    else if ((this.warnType >= 5) && (this.warnType <= 13))
                    {
                        int type = this.warnType - 5 + 1;
                        if (GameVar.GetUserCoins() >= Var.arrowPrices[type])
                        {
                            GameVar.SaveCoins(-Var.arrowPrices[type]);
                            GameVar.SetEquipStatus(1, type, 2);
                            this.playerAiming.ChangeArrowIndex(type);
                            this.panelBuyArrow.SetActiveRecursively(false);
                            this.ShowEffectStatus();
                            Platform.FlurryLogEvent(3020 + type);
                        }
                        else
                        {
                            ShowPanel(Panels.PANEL_PURCHASE, true);
                        }
                    }
                    else if (this.warnType == 2)
                    {
                        GameHelper.NEXTSCENE = 1;
                        Application.LoadLevel(0);
                    }
                    else if (this.warnType == 3)
                    {
                        GameHelper.shopFrom = 3;
                        GameHelper.menuButtonClickId = 2;
                        // Looks for the first of bows 1 to 4 whose range (bow plus arrow distance
                        // plus 0.1) reaches the target, so the shop can open on that bow. If none
                        // does, it stays at 1.
                        int shopBowIndex = 1;
                        for (int i = 1; i < 5; i++)
                        {
                            if (((Var.bowDistance[i] + Var.arrowDistance[i]) + 0.1f) >= this.targetTransform.position.z)
                            {
                                shopBowIndex = i;
                                break;
                            }
                        }
                        GameHelper.shopButtonId = 0;
                        GameHelper.shopBowIndex = shopBowIndex;
                        GameHelper.NEXTSCENE = 2;
                        Application.LoadLevel(0);
                        break;
                    }
                    else if (this.warnType == 100)
                    {
                        GameVar.SetScenePlayCount(this.sceneCurrentIndex);
                        GameHelper.menuButtonClickId = 7;
                        GameHelper.NEXTSCENE = 1;
                        Application.LoadLevel(0);
                    }
                    break;
                }
                if (GameVar.GetUserCoins() < Var.partsPrices[1])
                {
                    ShowPanel(Panels.PANEL_PURCHASE, true);
                }
                else
                {
                    GameVar.SaveCoins(-Var.partsPrices[1]);
                    GameVar.SetEquipStatus(2, 1, 2);
                    playerAiming.SetHasEquipNavigator(true);
                    ShowEffectStatus();
                    Platform.FlurryLogEvent(4000);
                }
                break;
        }
    }

    /// <summary>
    /// Converts a shop button id into a slot index, remembers it for BuyInGameItems, and shows that
    /// slot's description and price.
    /// </summary>
    public void showItemCion(int _idx)
    {
        string price = "";
        int idx = _idx - 190;
        curItemSelectedIdx = idx;
        // Slots below 4 are no-wind packs; from 4 on they are zoom packs. Example: slot 5 reads
        // item_info[1] and zoom_price[1].
        if(idx < 4)
        {
            label_cur_info.text = GameVar.item_info[0];
            price = "" + GameVar.no_wind_price[idx];
        }
        else
        {
            label_cur_info.text = GameVar.item_info[1];
            price = "" + GameVar.zoom_price[idx - 4];
        }
        label_cur_price.text = price;
    }

    /// <summary>
    /// Turns off every slot highlight and turns on only the tapped one, using the same index
    /// conversion as showItemCion.
    /// </summary>
    public void showItemBg(int _idx)
    {
        for (int i = 0; i < iteam_bg.Length; i++)
        {
            iteam_bg[i].SetActive(false);
        }
             
        int idx = _idx - 190;
        iteam_bg[idx].SetActive(true);
    }

    /// <summary>
    /// Buys the pack in curItemSelectedIdx. With too few coins it opens the coin dialog and keeps
    /// the shop open; otherwise it takes the price and adds the pack's item count.
    /// </summary>
    public void BuyInGameItems()
    {
        int userCoins = GameVar.GetUserCoins();
        int price = 0;
        if (curItemSelectedIdx < 4)
        {
            price = GameVar.no_wind_price[curItemSelectedIdx];
        }
        else
        {
            price = GameVar.zoom_price[curItemSelectedIdx - 4];
        }
        // The comparison is strict, so coins exactly equal to the price are enough to buy.
        if (userCoins < price) 
        {
            coinNotEnough.SetActive(true);
        }
        else 
        {
            GameVar.SaveCoins(-price);
            // Example: slot 2 adds no_wind_num[2] no-wind items, and slot 6 adds zoom_num[2] zoom
            // items. InitItemsValue then refreshes the counters and closes the shop.
            if (curItemSelectedIdx < 4)
            {
                GameVar.SaveItemNoWind(GameVar.no_wind_num[curItemSelectedIdx]);
            }
            else
            {
                GameVar.SaveItemZoom(GameVar.zoom_num[curItemSelectedIdx - 4]);
            }

            InitItemsValue();
        }
    }

    

    /// <summary>
    /// Clears DialogReady's in-game flag and closes the banner when the controller is destroyed,
    /// for example when scene 0 is loaded.
    /// </summary>
    private void OnDestroy()
    {
        global::DialogReady.useingame = false;
        Destory();
    }

    /// <summary>
    /// Prepares the scene each time the controller is enabled: round targets, the mode's top UI,
    /// the banner, the crosshair particle colour, and finally a full level load with fresh data.
    /// </summary>
    private void OnEnable()
    {
        AddNewTarget.Instance.InitRoundTargets();
        PlayerAiming.Instance().InitSomeTargets();
        // Online play swaps to the online top bar, closes the banner, shows the scoreboard button,
        // turns off the automatic camera return and checks chat state.
        if (GameVar.gameMode == GameMode.VsOnline)
        {
            this.uiUpperNormal.gameObject.SetActiveRecursively(false);
            this.uiUpperVSOnline.gameObject.SetActiveRecursively(true);
            RiseSdk.Instance.CloseBanner();
            this.buttonScoreBoard.SetActiveRecursively(true);
            this.panelScoreBoard.SetActiveRecursively(false);
            this.autoMoveBack = false;
            this.playerAiming.CheckChat0();
            this.playerAiming.CheckChat1();
        }
        else
        {
            this.uiUpperNormal.gameObject.SetActiveRecursively(true);
            this.uiUpperVSOnline.gameObject.SetActiveRecursively(false);
            RiseSdk.Instance.ShowBanner(4);
            this.buttonScoreBoard.SetActiveRecursively(false);
            this.panelScoreBoard.SetActiveRecursively(false);
            this.tutorialText.gameObject.SetActiveRecursively(false);
            this.textTips.gameObject.SetActiveRecursively(false);
        }
        this.tutorialText.gameObject.SetActiveRecursively(false);
        this.tutorialHand.gameObject.SetActiveRecursively(false);
        this.tutorialHandBg.gameObject.SetActiveRecursively(false);
        touchable = true;
        // The equipped crosshair index selects the particle colour. Values outside 0 to 4 leave
        // the current colour unchanged.
        if (this.particleManager != null && this.particleManager.gameObject.active)
        {
            switch (GameVar.GetMiaoZhunJingEquip())
            {
                case 0:
                    this.particleManager.SetColor(Color.white, Color.white, Color.white);
                    break;
                case 1:
                    this.particleManager.SetColor(Color.red, Color.red, Color.red);
                    break;
                case 2:
                    this.particleManager.SetColor(Color.blue, Color.blue, Color.blue);
                    break;
                case 3:
                    this.particleManager.SetColor(Color.green, Color.green, Color.green);
                    break;
                case 4:
                    this.particleManager.SetColor(Color.yellow, Color.yellow, Color.yellow);
                    break;
            }
        }
        // LoadLevel(true) fetches level data; retries elsewhere call LoadLevel(false) to reuse it.
        this.LoadLevel(true);
    }

    /// <summary>
    /// Runs when a turn banner finishes (it is set as the SelfDismiss callback in ShowPanel) and
    /// directly from CheckGameEnd. In online play it locks input for the opponent's turn. In local
    /// VS on the AI's turn it simulates one AI shot or ends the match.
    /// </summary>
    public void PanelVSDismissOnFinish()
    {
        if (GameVar.gameMode == GameMode.VsOnline)
        {
            if (this.playerCurrent == 1)
            {
                touchable = false;
            }
            this.ShowScoreBoard(false);
        }
        else if (this.playerCurrent != 0)
        {
            touchable = false;
            if (this.arrowCountPlayer1 > 0)
            {
                // One AI bullet is used before the score is rolled, so the row index 4 -
                // arrowCountPlayer1 runs 0 to 4 over a 5-bullet turn. A turn starting with more
                // than 5 bullets would give a negative index.
                this.arrowCountPlayer1--;
                ResetAirSpeed();
                int selectedDiff = GameVar.DifficultyGet();
                string s = "", s2 = "";
                for (int i = 0; i < 5; i++)
                {
                    s = s + LevelLoader.VsMin[selectedDiff, i] + "  ";
                }
                for (int i = 0; i < 5; i++)
                {
                    s2 = s2 + LevelLoader.VsMax[selectedDiff, i] + "  ";
                }
                // The AI's score is drawn between the VsMin and VsMax tables for the difficulty
                // and shot number, so later shots can be set harder or easier per difficulty.
                float score = Random.Range(LevelLoader.VsMin[selectedDiff, 4 - this.arrowCountPlayer1],
                                           LevelLoader.VsMax[selectedDiff, 4 - this.arrowCountPlayer1]);

                // A lower score moves the aim further from centre: radius 0.06 * (10 - score).
                // Example: a score of 8 gives 0.12 and a score of 10 gives 0. The random angle
                // sets the direction of the offset.
                float scale = 0.06f * (10f - score);
                float angle = Random.value * 360f;
                this.playerAiming.SetVsTarget(this.isOpponentFirstShoot,
                                              new Vector3(scale * Mathf.Cos(angle), scale * Mathf.Sin(angle), 0f));
            }
            else//游戏结束
            {
                ShowPanel(Panels.PANEL_GAME_OVER_VS, true);
            }
            this.UpdateGameText();
            // The first-shot flag is passed to SetVsTarget above and then cleared, so only the
            // first AI shot of a turn gets the first-shot handling.
            if (this.isOpponentFirstShoot)
            {
                this.isOpponentFirstShoot = false;
            }
        }
    }

    /// <summary>
    /// Records the pause flag and saves or restores Time.timeScale only when the flag actually
    /// changes, so repeated calls do not overwrite the saved scale. The slowdown itself is applied
    /// every frame in Update.
    /// </summary>
    private void Pause(bool pause)
    {
        if (this.paused != pause)
        {
            this.paused = pause;
            // The scale at the moment of pausing is saved so resuming restores it exactly,
            // including a scale that was not 1.
            if (pause)
            {
                this.pausedTimeScale = Time.timeScale;
            }
            else
            {
                Time.timeScale = this.pausedTimeScale;
            }
        }
    }

    /// <summary>
    /// Greys out and disables the rematch button after a rematch request is declined.
    /// </summary>
    public void RejectRematch()
    {
        UIButton rematchButton = this.panelVSOnlineGameOver.Find("btRematch").GetComponent<UIButton>();
        rematchButton.state = UIButtonColor.State.Disabled;
        rematchButton.isEnabled = false;
    }

    /// <summary>
    /// Returns isFirstShoot: true until ResetAirSpeed has seen the first non-zero wind.
    /// </summary>
    public bool isTweenEnable()
    {
        if (isFirstShoot)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Replays the wind indicator animations from their start. The arrow's start x is set to +31 or
    /// -31 from the sign of the wind, so it enters from the side the wind comes from.
    /// </summary>
    public void RestTween()
    {
        airDirection2.SetActive(true);
        airDirection2.transform.position = airDirection2Positon.from;
        airDirection2Positon.ResetToBeginning();
        airDirection2Positon.enabled = true;
        airDirection2Positon.PlayForward();

        airDirection2Scale.ResetToBeginning();
        airDirection2Scale.enabled = true;
        airDirection2Scale.PlayForward();

        airDirectionAlpha.ResetToBeginning();
        airDirectionAlpha.enabled = true;
        airDirectionAlpha.PlayForward();

        airDirectionPositon.ResetToBeginning();
        Vector3 from = airDirectionPositon.from;
        // Zero wind counts as negative here and gives -31, but callers only call this when
        // airSpeed is not 0.
        if (GameVar.airSpeed > 0)
        {
            from.x = 31;
        }
        else
        {
            from.x = -31;
        }
        // The transform jumps to the old start point before the new from value is stored; the
        // tween then plays from the new side.
        airDirectionPositon.transform.position = airDirectionPositon.from;
        airDirectionPositon.from = from;
        airDirectionPositon.enabled = true;
        airDirectionPositon.PlayForward();
    }


    /// <summary>
    /// Rolls a new wind speed for offline modes from a range that depends on levelSmall, passes it
    /// to the cloud effect and refreshes the wind labels. Online play keeps the GameVar.airSpeed it
    /// already has.
    /// </summary>
    public void ResetAirSpeed()
    {
        if (GameVar.gameMode != GameMode.VsOnline)
        {
            // levelSmall 0 to 10 means no wind, 11 to 30 a range of 0.1 to 1, and later levels 0.5
            // to 2. Level 10 matches the first branch because it is tested first. The limits are
            // written into the shared level data.
            if (GameVar.levelSmall >= 0 && GameVar.levelSmall <= 10)
            {
                GameVar.dataLevel.airSpeedMin = 0;
                GameVar.dataLevel.airSpeedMax = 0;
            }
            else if (GameVar.levelSmall >= 10 && GameVar.levelSmall <= 30)
            {
                GameVar.dataLevel.airSpeedMin = 0.1f;
                GameVar.dataLevel.airSpeedMax = 1f;
            }
            else
            {
                GameVar.dataLevel.airSpeedMin = 0.5f;
                GameVar.dataLevel.airSpeedMax = 2f;
            }
            // The roll is cut down to one decimal and given a random sign. Example: a roll of 0.73
            // becomes 7.3, then 7, then 0.7, and then 0.7 or -0.7.
            GameVar.airSpeed = ((int)(MathUtil.RandomRange(GameVar.dataLevel.airSpeedMin,
                                                           GameVar.dataLevel.airSpeedMax)*10))*1f/10 *
                               ((Random.value >= 0.5f) ? 1 : -1);
            // The first non-zero wind only clears isFirstShoot, since the begin panel's OK button
            // plays the tween then. Later wind changes replay it here.
            if (GameVar.airSpeed != 0)
            {
                if (isTweenEnable())
                {
                    isFirstShoot = false;
                }
                else
                {
                   RestTween();
                }
            }
        }
        // The scene cloud exists only after LoadLevel has read it, so it is checked for null
        // before the speed is set.
        if (this.sceneEffectCloud != null)
        {
            this.sceneEffectCloud.speed = GameVar.airSpeed;
        }
        this.UpdateGameText();
    }

    /// <summary>
    /// Picks the music button of the pause layout in use (normal for single player, VS otherwise)
    /// and sets its icon to the on or off sprite.
    /// </summary>
    private void SetMusicButtonStatus(bool musicOn)
    {
        UISprite buttonMusic = null;
        if (GameVar.gameMode == GameMode.SinglePlayer)
        {
            buttonMusic = this.panelGamePaused.transform.Find("panelNormal/btMusic").GetComponent<UISprite>();
        }
        else
        {
            buttonMusic = this.panelGamePaused.transform.Find("panelVS/btMusic").GetComponent<UISprite>();
        }
        // Both the sprite and the button's normalSprite are set, because the NGUI button restores
        // normalSprite when it returns to its normal state.
        if (musicOn)
        {
            buttonMusic.GetComponent<UISprite>().spriteName = "btmusic";
            buttonMusic.GetComponent<UIButton>().normalSprite = "btmusic";
        }
        else
        {
            buttonMusic.GetComponent<UISprite>().spriteName = "btmusicx";
            buttonMusic.GetComponent<UIButton>().normalSprite = "btmusicx";
        }
    }

    /// <summary>
    /// Same as SetMusicButtonStatus, for the sound button.
    /// </summary>
    private void SetSoundButtonStatus(bool soundOn)
    {
        UISprite buttonSound = null;
        if (GameVar.gameMode == GameMode.SinglePlayer)
        {
            buttonSound = this.panelGamePaused.transform.Find("panelNormal/btSound").GetComponent<UISprite>();
        }
        else
        {
            buttonSound = this.panelGamePaused.transform.Find("panelVS/btSound").GetComponent<UISprite>();
        }
        if (soundOn)
        {
            buttonSound.GetComponent<UISprite>().spriteName = "btsound";
            buttonSound.GetComponent<UIButton>().normalSprite = "btsound";
        }
        else
        {
            buttonSound.GetComponent<UISprite>().spriteName = "btsoundx";
            buttonSound.GetComponent<UIButton>().normalSprite = "btsoundx";
        }
    }

    /// <summary>
    /// Invoke target from ShowEffectTextHint: shows the hint label and restarts its move and fade
    /// tweens.
    /// </summary>
    void ShowAddArrowEffect()
    {
        textEffectArrowCountTwo.gameObject.SetActiveRecursively(true);
        TweenPosition action = textEffectArrowCountTwo.GetComponent<TweenPosition>();
        action.ResetToBeginning();
        action.PlayForward();

        TweenAlpha action2 = textEffectArrowCountTwo.GetComponent<TweenAlpha>();
        action2.ResetToBeginning();
        action2.PlayForward();
    }

    /// <summary>
    /// Only dialog id 1 does anything: it opens the please-wait warning.
    /// </summary>
    public void ShowDialog(int dialog_id)
    {
        if (dialog_id == 1)
        {
            warnType = Var.WARN_PLEASE_WAIT;
            ShowPanel(Panels.PANEL_WARNING, true);
        }
        return;
    }

    /// <summary>
    /// Refreshes the right-hand equipment buttons and the equipment effects for the current
    /// arrowState. In Prepare and Idle on the local turn the buttons reflect ownership and current
    /// use; while touching only the effects stay on. Other states leave everything unchanged.
    /// </summary>
    private void ShowEffectStatus()
    {
        int _arrowEquipIndex = GameVar.GetArrowIndex();
        switch (this.arrowState)
        {
            case GameState.Prepare:
            case GameState.Idle:
                // Offline play always counts as the local turn; online it follows
                // GameVar.isMyTurn.
                if ((GameVar.gameMode != GameMode.VsOnline) || GameVar.isMyTurn)
                {
                    this.effectNavigator.SetActiveRecursively(false);
                    this.effectStability.SetActiveRecursively(false);
                    this.panelBuyArrow.SetActiveRecursively(false);
                    // The right-hand panel is only turned on from levelSmall 11 onward. Below that
                    // it keeps whatever state it had.
                    if (GameVar.levelSmall >= 11)
                    {
                        this.panelRight.SetActiveRecursively(true);
                    }
                    airDirection2.gameObject.SetActive(true);
                    int btIndex = (_arrowEquipIndex != 0) ? _arrowEquipIndex : 1;
                    // An unused navigator keeps its button active, with the light on when one is
                    // owned. An equipped one shows its effect and a greyed, disabled button.
                    if (!this.playerAiming.HasEquipNavigator())
                    {
                        if (GameVar.GetPartsStatus(1) >= 1)
                        {
                            this.buttonNavigator.transform.Find("light").gameObject.SetActiveRecursively(true);
                        }
                        else
                        {
                            this.buttonNavigator.transform.Find("light").gameObject.SetActiveRecursively(false);
                        }
                        this.buttonNavigator.GetComponent<UIButton>().enabled = true;
                        this.buttonNavigator.GetComponent<UISprite>().color = Color.white;
                    }
                    else
                    {
                        this.effectNavigator.SetActiveRecursively(true);
                        this.buttonNavigator.GetComponent<UIButton>().enabled = false;
                        this.buttonNavigator.GetComponent<UISprite>().color = Color.gray;
                        this.buttonNavigator.transform.Find("light").gameObject.active = false;
                    }
                    if (!this.playerAiming.HasEquipStabilizer())
                    {
                        if (GameVar.GetPartsStatus(2) >= 1)
                        {
                            this.buttonStabiliser.transform.Find("light").gameObject.SetActiveRecursively(true);
                        }
                        else
                        {
                            this.buttonStabiliser.transform.Find("light").gameObject.SetActiveRecursively(false);
                        }
                        this.buttonStabiliser.GetComponent<UIButton>().enabled = true;
                        this.buttonStabiliser.GetComponent<UISprite>().color = Color.white;
                    }
                    else
                    {
                        this.effectStability.SetActiveRecursively(true);
                        this.buttonStabiliser.GetComponent<UIButton>().enabled = false;
                        this.buttonStabiliser.GetComponent<UISprite>().color = Color.gray;
                        this.buttonStabiliser.transform.Find("light").gameObject.active = false;
                    }
                    // Reward and Gift levels hide the equipment panel entirely. Online play
                    // enables the navigator button only when GameVar.bulleye_enabled is set.
                    if (GameVar.gameMode == GameMode.Reward || GameVar.gameMode == GameMode.Gift)
                    {
                        this.panelRight.SetActiveRecursively(false);
                    }
                    else if (GameVar.gameMode == GameMode.VsOnline)
                    {
                        UIButton navigatorButton = this.buttonNavigator.GetComponent<UIButton>();
                        navigatorButton.isEnabled = GameVar.bulleye_enabled;
                        navigatorButton.state = GameVar.bulleye_enabled ? UIButtonColor.State.Normal : UIButtonColor.State.Disabled;
                    }
                }
                else
                {
                    // The opponent's online turn hides all equipment effects and panels.
                    this.effectNavigator.SetActiveRecursively(false);
                    this.effectStability.SetActiveRecursively(false);
                    this.panelBuyArrow.SetActiveRecursively(false);
                    this.panelRight.SetActiveRecursively(false);
                }
                break;

            // While aiming, only the effects of equipped items stay visible, and the equipment and
            // arrow panels are hidden.
            case GameState.StartTouching:
            case GameState.Touching:

                if (this.playerAiming.HasEquipNavigator())
                {
                    this.effectNavigator.SetActiveRecursively(true);
                }
                else
                {
                    this.effectNavigator.SetActiveRecursively(false);
                }
                if (this.playerAiming.HasEquipStabilizer())
                {
                    this.effectStability.SetActiveRecursively(true);
                }
                else
                {
                    this.effectStability.SetActiveRecursively(false);
                }
                this.panelRight.SetActiveRecursively(false);
                this.panelBuyArrow.SetActiveRecursively(false);
                break;
        }
    }

    /// <summary>
    /// Shows the newest queued star notice, slides it in from the right and fades it out later,
    /// then pops it. With an empty queue it hides the notice panel.
    /// </summary>
    public void ShowNextStar()
    {
        if (this.pendingTop == 0)
        {
            this.panelShowStarEffect.SetActiveRecursively(false);
        }
        else
        {
            ProcessUIStarMgr.Instance.SetStar();
            // The parent widget's width is read so the start and end points are measured from the
            // middle of the screen area.
            float width = NGUITools.FindInParents<UIWidget>(this.panelShowStarEffect).width;
            this.panelShowStarEffect.SetActiveRecursively(true);
            Vector3 pos = this.panelShowStarEffect.transform.localPosition;
            // The notice starts at width/2 + 383.5 and slides to width/2 - 216.5, a move of 600
            // units to the left.
            this.panelShowStarEffect.transform.localPosition = new Vector3((width / 2) + 383.5f, pos.y, pos.z);
            TweenPosition tp = this.panelShowStarEffect.GetComponent<TweenPosition>();
            TweenAlpha ta = this.panelShowStarEffect.GetComponent<TweenAlpha>();
            tp.ResetToBeginning();
            ta.ResetToBeginning();
            tp.from = new Vector3((width / 2) + 383.5f, pos.y, pos.z);
            tp.to = new Vector3((width / 2) - 216.5f, pos.y, pos.z);
            tp.PlayForward();
            // The fade starts 2.5 s after the slide ends, so the notice stays readable for that
            // long.
            ta.delay = tp.duration + 2.5f;
            ta.PlayForward();
            UILabel tip = this.panelShowStarEffect.transform.Find("xx").GetComponent<UILabel>();
            UILabel count = this.panelShowStarEffect.transform.Find("yy").GetComponent<UILabel>();
            // Reads the top of the stack. Example: with SCORE pushed before 9_RING, the 9-ring
            // notice is shown first.
            int type = this.pendingArray[this.pendingTop - 1];
            tip.text = starStrings[type];
            switch (type)
            {
                case STAR_TYPE_MISS:
                    count.text = GameVar.dataLevel.missCount + "";
                    break;

                case STAR_TYPE_9_RING:
                    count.text = GameVar.dataLevel.target9Count + "";
                    break;

                case STAR_TYPE_10_RING:
                    count.text = GameVar.dataLevel.target10Count + "";
                    break;

                case STAR_TYPE_SCORE:
                    count.text = GameVar.dataLevel.scoreTarget + "";
                    break;

                case STAR_TYPE_HIT_BULLEYE:
                    count.text = GameVar.dataLevel.bullEyeCount + "";
                    break;
            }
            // Popped only after the notice has been filled, because the code above reads
            // pendingArray[pendingTop - 1].
            this.pendingTop--;
        }
    }

    /// <summary>
    /// Shows at most one tip, in priority order: the first wind level ever, the first moving-target
    /// level ever, range too short, and finally the online countdown. Update calls this every frame
    /// during an online turn, which keeps the countdown tip current.
    /// </summary>
    private void ShowNoticeTips()
    {
        bool shown = false;
        // The wind and moving-target tips are remembered by GameVar, so each is shown only once
        // across all play.
        if ((GameVar.airSpeed != 0) && !GameVar.IsNoticeWindShow())
        {
            ShowTips("This stage has joined the effect of the wind", Color.green);
            GameVar.SetNoticeWindShow();
            shown = true;
        }
        if ((!shown && !GameVar.IsNoticeTargetMoveShow()) && ((GameVar.gameMode == GameMode.SinglePlayer) && (GameVar.dataLevel.targetType == 1)))
        {
            ShowTips("The target will move  this stage", Color.green);
            GameVar.SetNoticeTargetMoveShow();
            shown = true;
        }
        // The range warning has no stored flag and is shown every time the condition holds.
        if (!shown && this.IsDistanceNotEnough())
        {
            ShowTips("The Sniper rifle range is not enough", Color.red);
            shown = true;
        }
        // Below 10 seconds on the local online turn "Hurry Up!!!" is shown; otherwise any tip is
        // hidden.
        if ((!shown) && ((GameVar.gameMode == GameMode.VsOnline) && (this.playerCurrent == 0)))
        {
            if (this.timeCountingDown < 10f)
            {
                ShowTips("Hurry Up!!!", Color.red);
            }
            else
            {
                this.HideTips();
            }
        }
    }
    private  System.Collections.IEnumerator waitforsecond1(bool pause)
    {
        yield return new WaitForSeconds(1f);
    }
	
	/// <summary>
	/// Pauses half a second of game time after the VS result panel opens, so its opening runs
	/// briefly before Pause(true) freezes the game.
	/// </summary>
	private  System.Collections.IEnumerator waitforsecond2()
    {
        yield return new WaitForSeconds(0.5f);
		 Debug.Log("******");
		Pause(true);
    }

    /// <summary>
    /// Shows or hides a panel by Panels id. Showing does the panel's setup (goals, rewards, result
    /// art) and may pause; it returns before the shared step at the end. Hiding runs the dismiss
    /// animation and then pauses or resumes depending on whether a blocking panel is still up.
    /// </summary>
    public void ShowPanel(Panels panelType, bool active)
    {
        if (active)
        {
            // Showing any panel allows touch again, including after a shot that locked it.
            touchable = true;
            switch (panelType)
            {
                case Panels.PANEL_GAME_BEGIN:
                {
                    this.panelGameBegin.gameObject.SetActiveRecursively(true);
                    this.panelGameOver.gameObject.SetActiveRecursively(false);
                    this.panelGameOverVS.gameObject.SetActiveRecursively(false);
                    this.panelGamePaused.gameObject.SetActiveRecursively(false);


                    level_text.text = "" + (GameVar.levelSmall + 1);


                    this.panelGameBegin.transform.Find("panel/TextLevel").GetComponent<UILabel>().text = "" + (GameVar.levelSmall + 1);
                    this.panelGameBegin.transform.Find("panel/bottom/SpriteLeft/Score").GetComponent<UILabel>().text =
                        "" + GameVar.dataLevel.scoreTargetMax;
                    this.panelGameBegin.transform.Find("panel/bottom/SpriteRight/Score").GetComponent<UILabel>().text =
                        "" + GameVar.GetNewLevelHighestScore(GameVar.levelSmall);
                    // Row 0 always shows the score target. Up to two more rows follow, in the
                    // order 9-ring, 10-ring, miss limit, bull's-eye. Example: a level with 9-ring,
                    // miss and bull's-eye goals lists score, 9-ring and miss, and the bull's-eye
                    // goal is not listed.
                    int currentUIIndex = 1;
                    this.textGameBeginTip[0].text = starStrings[STAR_TYPE_SCORE];
                    this.textGameBeginCount[0].text = "" + GameVar.dataLevel.scoreTarget;
                    if (GameVar.dataLevel.target9Count > 0)
                    {
                        this.textGameBeginTip[currentUIIndex].text = starStrings[STAR_TYPE_9_RING];
                        this.textGameBeginCount[currentUIIndex].text = "" + GameVar.dataLevel.target9Count;
                        currentUIIndex++;
                    }
                    // The currentUIIndex < 3 checks keep the writes inside the three rows of
                    // textGameBeginTip and textGameBeginCount.
                    if ((currentUIIndex < 3) && (GameVar.dataLevel.target10Count > 0))
                    {
                        this.textGameBeginTip[currentUIIndex].text = starStrings[STAR_TYPE_10_RING];
                        this.textGameBeginCount[currentUIIndex].text = "" + GameVar.dataLevel.target10Count;
                        currentUIIndex++;
                    }
                    if ((currentUIIndex < 3) && (GameVar.dataLevel.missCount > 0))
                    {
                        this.textGameBeginTip[currentUIIndex].text = starStrings[STAR_TYPE_MISS];
                        this.textGameBeginCount[currentUIIndex].text = "" + GameVar.dataLevel.missCount;
                        currentUIIndex++;
                    }
                    if ((currentUIIndex < 3) && (GameVar.dataLevel.bullEyeCount > 0))
                    {
                        this.textGameBeginTip[currentUIIndex].text = starStrings[STAR_TYPE_HIT_BULLEYE];
                        this.textGameBeginCount[currentUIIndex].text = "" + GameVar.dataLevel.bullEyeCount;
                        currentUIIndex++;
                    }
                    // The begin panel freezes play until it is dismissed. The dismiss path resets
                    // pausedTimeScale to 1.
                    this.Pause(true);
                    break;
                }

                case Panels.PANEL_GAME_OVER:

                    // Both wins and losses mark the game over. Reward, Gift and VsOnline all use
                    // this panel too.
                    this.isGameOver = true;
                    // && binds tighter than ||, so the ad shows when the target is met with at
                    // least 42 points, or when the big level changed since preLevelBig.
                    if (this.scoreTotalPlayer0 >= GameVar.dataLevel.scoreTarget && scoreTotalPlayer0>= 42 || GameVar.levelBig != GameVar.preLevelBig)
                    {
                    	RiseSdk.Instance.ShowAd("custom");
                    	HomeKey.handAd=true;
					}
						
                    this.panelGameOver.gameObject.SetActiveRecursively(true);
                    this.panelBuyCoins.gameObject.SetActiveRecursively(false);

					Platform.ShowFeatureView();
                    UISprite btlose = this.panelGameOver.transform.Find("panel/lose").GetComponent<UISprite>();
                    UISprite btReward = this.panelGameOver.transform.Find("panel/reward").GetComponent<UISprite>();
                    UISprite btWin = this.panelGameOver.transform.Find("panel/win").GetComponent<UISprite>();
                    // Every mode other than single player counts as a win here; single player wins
                    // only by reaching scoreTarget.
                    if ((GameVar.gameMode != GameMode.SinglePlayer) || (this.scoreTotalPlayer0 >= GameVar.dataLevel.scoreTarget))
                    {
                        if (this.soundManager != null)
                        {
                            this.soundManager.PlaySound(SoundIds.SOUND_WIN);
                        }
                        this.isGameWin = true;
                        GameVar.SetNewLevelSmallUnlockCount(GameVar.levelSmall);
                        int rewardCoin = GameVar.dataLevel.coinReward;
                        if (GameVar.gameMode == GameMode.SinglePlayer)
                        {
                            // The score goal is always the first star, and each extra goal met
                            // adds one. Only two more rows fit, so starCount ranges from 1 to 3.
                            int starCount = 1;
                            int indexShow = 1;
                            DataLevel mData = GameVar.dataLevel;
                            UILabel[] taskLabels = new UILabel[3];
                            UILabel[] taskDetails = new UILabel[3];
                            UISprite[] taskSprites = new UISprite[3];

                            taskLabels[0] = panelGameOver.transform.Find("panel/win/tasks/task0").GetComponent<UILabel>();
                            taskLabels[1] = panelGameOver.transform.Find("panel/win/tasks/task1").GetComponent<UILabel>();
                            taskLabels[2] = panelGameOver.transform.Find("panel/win/tasks/task2").GetComponent<UILabel>();
                            taskDetails[0] = panelGameOver.transform.Find("panel/win/tasks/task0/Label").GetComponent<UILabel>();
                            taskDetails[1] = panelGameOver.transform.Find("panel/win/tasks/task1/Label").GetComponent<UILabel>();
                            taskDetails[2] = panelGameOver.transform.Find("panel/win/tasks/task2/Label").GetComponent<UILabel>();
                            taskSprites[0] = panelGameOver.transform.Find("panel/win/tasks/task0/check").GetComponent<UISprite>();
                            taskSprites[1] = panelGameOver.transform.Find("panel/win/tasks/task1/check").GetComponent<UISprite>();
                            taskSprites[2] = panelGameOver.transform.Find("panel/win/tasks/task2/check").GetComponent<UISprite>();

                            UISprite star2 = panelGameOver.transform.Find("panel/win/bar/star2").GetComponent<UISprite>();
                            UISprite star3 = panelGameOver.transform.Find("panel/win/bar/star3").GetComponent<UISprite>();

                            taskLabels[0].text = "Require Score";
                            taskDetails[0].text = "" + GameVar.dataLevel.scoreTarget;
                            taskSprites[0].enabled = true;
                            taskSprites[1].enabled = false;
                            taskSprites[2].enabled = false;

                            // The 9-ring and 10-ring rows are added without a row check because
                            // the score row leaves exactly two free rows. The miss and bull's-eye
                            // rows check indexShow < 3 and are skipped once both are used.
                            if (mData.target9Count > 0)
                            {
                                taskLabels[indexShow].text = "More Than 9 Rings";
                                taskDetails[indexShow].text = "" + GameVar.dataLevel.target9Count;

                                if (this.count9Ring >= mData.target9Count)
                                {
                                    starCount++;
                                    taskSprites[indexShow].enabled = true;
                                }
                                indexShow++;
                            }
                            if (mData.target10Count > 0)
                            {
                                taskLabels[indexShow].text = "More Than 10 Rings";
                                taskDetails[indexShow].text = "" + GameVar.dataLevel.target10Count;

                                if (this.count10Ring >= mData.target10Count)
                                {
                                    starCount++;
                                    taskSprites[indexShow].enabled = true;
									
                                }
                                indexShow++;
                            }
							
                            // The miss goal is met when countMiss is at most the limit; the other
                            // goals need at least their target.
                            if (indexShow < 3 && mData.missCount > 0)
                            {
                                taskLabels[indexShow].text = "Missed bullets less than";
                                taskDetails[indexShow].text = "" + GameVar.dataLevel.missCount;

                                if (this.countMiss <= mData.missCount)
                                {
                                    starCount++;
                                    taskSprites[indexShow].enabled = true;
                                }
                                indexShow++;
                            }

                            if (indexShow < 3 && mData.bullEyeCount > 0)
                            {
                                taskLabels[indexShow].text = "Hit The Bull's Eye";
                                taskDetails[indexShow].text = "" + GameVar.dataLevel.bullEyeCount;

                                if (this.countHitBullEye >= mData.bullEyeCount)
                                {
                                    starCount++;
                                    taskSprites[indexShow].enabled = true;
                                }
                                indexShow++;
                            }
                            Platform.FlurryLogEvent(Var.EVENT_LEVEL_COMPLETE + (GameVar.levelBig * 30) + GameVar.levelSmall);
                            // Two stars add 20% of coinReward and three add 50%, cut down to whole
                            // coins. Example: coinReward 100 with 3 stars pays 150.
                            switch (starCount)
                            {
                                case 1:
                                    Platform.FlurryLogEvent(Var.EVENT_LEVEL_STAR1 + (GameVar.levelBig * 30) + GameVar.levelSmall);
                                    star2.spriteName = "star2";
                                    star3.spriteName = "star2";
                                    break;

                                case 2:
                                    Platform.FlurryLogEvent(Var.EVENT_LEVEL_STAR2 + (GameVar.levelBig * 30) + GameVar.levelSmall);
                                    star2.spriteName = "star1";
                                    star3.spriteName = "star2";
                                    rewardCoin += (int)(GameVar.dataLevel.coinReward * 0.2f);
                                    break;

                                case 3:
                                    Platform.FlurryLogEvent(Var.EVENT_LEVEL_STAR3 + (GameVar.levelBig * 30) + GameVar.levelSmall);
                                    star2.spriteName = "star1";
                                    star3.spriteName = "star1";
                                    rewardCoin += (int)(GameVar.dataLevel.coinReward * 0.5f);
                                    break;
                            }
                            GameVar.SetNewLevelSmallStarCount(GameVar.levelSmall, starCount);
                            btReward.gameObject.SetActiveRecursively(false);
                            btWin.gameObject.SetActiveRecursively(true);
                            btlose.gameObject.SetActiveRecursively(false);
                            // Compared before SetNewLevelHighestScore runs further down, so "new
                            // record" means beating the previous best.
                            if (this.scoreTotalPlayer0 > GameVar.GetNewLevelHighestScore(GameVar.levelSmall))
                            {
                                btWin.transform.Find("spriteLeft/newRecord").gameObject.SetActiveRecursively(true);
                                Platform.FlurryLogEvent(Var.EVENT_LEVEL_FULLSCORE + (GameVar.levelBig * 30) + GameVar.levelSmall);
                            }
                            else
                            {
                                btWin.transform.Find("spriteLeft/newRecord").gameObject.SetActiveRecursively(false);
                            }
                            btWin.transform.Find("spriteLeft/score").GetComponent<UILabel>().text = "" + this.scoreTotalPlayer0;
                            btWin.transform.Find("spriteRight/TextScore").GetComponent<UILabel>().text = "" + rewardCoin;
                        }
                        else
                        {
                            // Reward and Gift pay coinReward plus the final score plus 10 per
                            // unused bullet. Example: 50 + 80 + 3 × 10 = 160.
                            rewardCoin += this.scoreTotalPlayer0;
                            if (this.arrowCountPlayer0 > 0)
                            {
                                rewardCoin += this.arrowCountPlayer0 * 10;
                            }
                            // Stores this level's day under the flat level index; LoadLevel
                            // compares it with today to choose the 10x multiplier.
                            GameVar.SetRewardLevelTime((GameVar.levelBig * 30) + GameVar.levelSmall);
                            btReward.gameObject.SetActiveRecursively(true);
                            btlose.gameObject.SetActiveRecursively(false);
                            btWin.gameObject.SetActiveRecursively(false);

                            btReward.transform.Find("TextScore").GetComponent<UILabel>().text = "" + rewardCoin;
                        }
                        // Passing Var.VS_UNLOCK_LEVEL unlocks VS mode once.
                        if ((GameVar.levelSmall >= Var.VS_UNLOCK_LEVEL) && !GameVar.GetVSStatus(0))
                        {
                            GameVar.SetVSStatus(0);
                        }
                        // The rate dialog opens once, after winning level Var.RATE_LEVEL of the
                        // first big level.
                        if (GameVar.levelBig == 0 && GameVar.levelSmall == Var.RATE_LEVEL && !GameVar.IsRateShow())
                        {
                            GameVar.SetRateShow();
                            ShowPanel(Panels.PANEL_RATE, true);
                        }
                        this.scoreCurrent = this.scoreTotalPlayer0;
						
                        GameVar.SaveCoins(rewardCoin);
                    }
                    else
                    {
                        if (this.soundManager != null)
                        {
                            this.soundManager.PlaySound(SoundIds.SOUND_LOSE);
                        }
                        this.isGameWin = false;
                        btReward.gameObject.SetActiveRecursively(false);
                        btlose.gameObject.SetActiveRecursively(true);
                        btWin.gameObject.SetActiveRecursively(false);
                        btlose.transform.Find("TextScore").GetComponent<UILabel>().text = "+ 2";
                    }
                    // The highest score is saved on wins and losses alike. GameVar decides whether
                    // the new value replaces the stored one.
                    GameVar.SetNewLevelHighestScore(GameVar.levelSmall, this.scoreTotalPlayer0);
                    this.UnEquipArrow();
                    // gameTimes counts finished games and wraps to 0 when it reaches 3.
                    GameHelper.gameTimes++;
                    if (GameHelper.gameTimes >= 3)
                    {
                        GameHelper.gameTimes %= 3;
                    }
                    break;

                case Panels.PANEL_GAME_PAUSED:
                    this.panelGamePaused.gameObject.SetActiveRecursively(true);
                    GameObject panelNormal = this.panelGamePaused.transform.Find("panelNormal").gameObject;
                    GameObject panelVS = this.panelGamePaused.transform.Find("panelVS").gameObject;
                    // Non-single-player modes show the VS layout of the pause panel; single player
                    // shows the normal layout with goal rows.
                    if (GameVar.gameMode != GameMode.SinglePlayer)
                    {
                        panelNormal.SetActiveRecursively(false);
                        panelVS.SetActiveRecursively(true);
                    }
                    else
                    {
                        panelVS.SetActiveRecursively(false);
                        panelNormal.SetActiveRecursively(true);
                        int currentUIIndex = 1;
                        DataLevel mData = GameVar.dataLevel;
                        UILabel[] taskLabels = new UILabel[3];
                        UILabel[] taskDetails = new UILabel[3];
                        UISprite[] taskSprites = new UISprite[3];

                        taskLabels[0] = panelNormal.transform.Find("tasks/task0").GetComponent<UILabel>();
                        taskLabels[1] = panelNormal.transform.Find("tasks/task1").GetComponent<UILabel>();
                        taskLabels[2] = panelNormal.transform.Find("tasks/task2").GetComponent<UILabel>();
                        taskDetails[0] = panelNormal.transform.Find("tasks/task0/Label").GetComponent<UILabel>();
                        taskDetails[1] = panelNormal.transform.Find("tasks/task1/Label").GetComponent<UILabel>();
                        taskDetails[2] = panelNormal.transform.Find("tasks/task2/Label").GetComponent<UILabel>();
                        taskSprites[0] = panelNormal.transform.Find("tasks/task0/check").GetComponent<UISprite>();
                        taskSprites[1] = panelNormal.transform.Find("tasks/task1/check").GetComponent<UISprite>();
                        taskSprites[2] = panelNormal.transform.Find("tasks/task2/check").GetComponent<UISprite>();

                        taskLabels[0].text = starStrings[STAR_TYPE_SCORE];
                        taskDetails[0].text = "" + GameVar.dataLevel.scoreTarget;
                        // The pause panel shows current progress: the score check is on only once
                        // the target is already reached.
                        taskSprites[0].enabled = scoreTotalPlayer0 >= GameVar.dataLevel.scoreTarget;
                        taskSprites[1].enabled = false;
                        taskSprites[2].enabled = false;

                        if (mData.target9Count > 0)
                        {
                            taskLabels[currentUIIndex].text = starStrings[STAR_TYPE_9_RING];
                            taskDetails[currentUIIndex].text = "" + GameVar.dataLevel.target9Count;

                            if (this.count9Ring >= mData.target9Count)
                                taskSprites[currentUIIndex].enabled = true;
                            currentUIIndex++;
                        }
                        if (mData.target10Count > 0)
                        {
                            taskLabels[currentUIIndex].text = starStrings[STAR_TYPE_10_RING];
                            taskDetails[currentUIIndex].text = "" + GameVar.dataLevel.target10Count;

                            if (this.count10Ring >= mData.target10Count)
                                taskSprites[currentUIIndex].enabled = true;
                            currentUIIndex++;
                        }
                        // The miss row never gets a check mark, because misses can still rise
                        // before the level ends.
                        if (currentUIIndex < 3 && mData.missCount > 0)
                        {
                            taskLabels[currentUIIndex].text = starStrings[STAR_TYPE_MISS];
                            taskDetails[currentUIIndex].text = "" + GameVar.dataLevel.missCount;
                            currentUIIndex++;
                        }

                        if (currentUIIndex < 3 && mData.bullEyeCount > 0)
                        {
                            taskLabels[currentUIIndex].text = starStrings[STAR_TYPE_HIT_BULLEYE];
                            taskDetails[currentUIIndex].text = "" + GameVar.dataLevel.bullEyeCount;

                            if (this.countHitBullEye >= mData.bullEyeCount)
                                taskSprites[currentUIIndex].enabled = true;
                            currentUIIndex++;
                        }
                    }
                    Platform.ShowFeatureView();
                    // Freezes play and syncs the music and sound icons with the stored settings.
                    this.Pause(true);
                    this.SetMusicButtonStatus(GameVar.GetMusicOn());
                    this.SetSoundButtonStatus(GameVar.GetSoundOn());
                    break;

                case Panels.PANEL_BUY:
                    // Marks the offer as shown so CheckGameEnd does not offer it again this level,
                    // then freezes play.
                    this.isPanelBuyShowed = true;
                    this.panelBuyCoins.gameObject.SetActiveRecursively(true);
                    this.panelBuyCoins.transform.Find("panel/bar/Label").GetComponent<UILabel>().text = "Do you want to buy " 
                        + Var.BUY_ARROW_COUNT + " more bullets with " + Var.BUY_COIN_COST + " gold to get higher scores?";
                    this.Pause(true);
                    break;

                case Panels.PANEL_VS:
                    // Each turn starts in Idle. The banner's dismiss callback runs
                    // PanelVSDismissOnFinish, which fires the AI shot on its turn.
                    this.arrowState = GameState.Idle;
                    this.arrowChangeToState = GameState.Idle;
                    this.panelVSTurn.gameObject.SetActiveRecursively(true);
                    this.panelVSTurn.GetComponent<SelfDismiss>().SetOnFinished(new EventDelegate(this, "PanelVSDismissOnFinish"));
                    UILabel text = this.panelVSTurn.transform.Find("Label").GetComponent<UILabel>();
                    if (this.playerCurrent != 0)
                    {
                        text.text = Var.vsOppoNames[GameVar.DifficultyGet()] + "'S TURN!";
                    }
                    else
                    {
                        text.text = "YOUR TURN!";
                    }
                    text.MakePixelPerfect();
                    break;

                case Panels.PANEL_GAME_OVER_VS:
                {
                    this.isGameOver = true;
                    this.panelGameOverVS.gameObject.SetActiveRecursively(true);
                    this.panelBuyCoins.gameObject.SetActiveRecursively(false);
					Platform.ShowFeatureView();
                    UISprite imgLose = this.panelGameOverVS.transform.Find("panel/TitleLose").GetComponent<UISprite>();
                    UISprite imgWin = this.panelGameOverVS.transform.Find("panel/TitleWin").GetComponent<UISprite>();
                    UITexture imgBg = this.panelGameOverVS.transform.Find("panel/resultbg").GetComponent<UITexture>(); 
                    UILabel textCoin =
                        this.panelGameOverVS.transform.Find("panel/TextScore").GetComponent<UILabel>();
                    UILabel textScore0 =
                        this.panelGameOverVS.transform.Find("panel/bar/Score0Text").GetComponent<UILabel>();
                    UILabel textScore1 =
                        this.panelGameOverVS.transform.Find("panel/bar/Score1Text").GetComponent<UILabel>();
                    UILabel labelOppoName =
                        this.panelGameOverVS.transform.Find("panel/bar/Label1").GetComponent<UILabel>();
                    labelOppoName.text = Var.vsOppoNamesX[GameVar.DifficultyGet()] + "'s Score";
                    labelOppoName.MakePixelPerfect();
                    int rewardCoin = 0;
                    // A tie counts as a win for the player.
                    if (this.scoreTotalPlayer0 >= this.scoreTotalPlayer1)
                    {
                        if (this.soundManager != null)
                        {
                            this.soundManager.PlaySound(SoundIds.SOUND_WIN);
                        }
                        this.isGameWin = true;
                        imgLose.gameObject.active = false;
                        imgWin.gameObject.active = true;
                        imgBg.gameObject.active = true;
                        GameVar.SetVSStatus(GameVar.DifficultyGet() + 1);
                        rewardCoin = GameVar.dataLevel.coinReward;
                        // The bonus depends on the margin in whole tens. Example: reward 100 with
                        // scores 34 and 10 gives a margin of 2 and +20, 120 in total. A margin
                        // above 5 tens gives +50% instead.
                        int scoreDiff = (scoreTotalPlayer0 - scoreTotalPlayer1) / 10;
                        if (scoreDiff > 5)
                        {
                            rewardCoin += (int)(rewardCoin * 0.5f);
                        }
                        else if (scoreDiff >= 1)
                        {
                            rewardCoin += (int)(rewardCoin * 0.1f * scoreDiff);
                        }
                        Platform.FlurryLogEvent(Var.EVENT_CHALLENGE_COMPLETE + GameVar.DifficultyGet());
                    }
                    else
                    {
                        if (this.soundManager != null)
                        {
                            this.soundManager.PlaySound(SoundIds.SOUND_LOSE);
                        }
                        this.isGameWin = false;
                        imgLose.gameObject.active = true;
                        imgWin.gameObject.active = false;
                        imgBg.gameObject.active = false;
                        // A loss pays a tenth of coinReward, with integer division.
                        rewardCoin = GameVar.dataLevel.coinReward / 10;
                    }
                    this.UnEquipArrow();
                    GameHelper.gameTimes++;
                    // A full-screen ad appears on every third finished game, since gameTimes wraps
                    // at 3.
                    if (GameHelper.gameTimes >= 3)
                    {
                        GameHelper.gameTimes %= 3;
                        Platform.ShowFullScreenSmall();
                    }
                    textCoin.text = "" + rewardCoin;
                    textScore0.text = "" + this.scoreTotalPlayer0;
                    textScore1.text = "" + this.scoreTotalPlayer1;
                    GameVar.SaveCoins(rewardCoin);
                    // The pause is started half a second later by waitforsecond2.
                    StartCoroutine(waitforsecond2());
                    RiseSdk.Instance.CloseBanner();   
                    break;
                }

                case Panels.PANEL_PURCHASE:
                    this.panelPurchase.gameObject.SetActiveRecursively(true);
                    break;

                case Panels.PANEL_WARNING:
                    break;

                case Panels.PANEL_RATE:
                    this.panelRate.gameObject.SetActiveRecursively(true);
                    break;

                case Panels.PANEL_VS_ONLINE:
                    this.arrowState = GameState.Idle;
                    this.arrowChangeToState = GameState.Idle;
                    this.panelVSTurnOnline.gameObject.SetActiveRecursively(true);
                    this.panelVSTurnOnline.GetComponent<SelfDismiss>().SetOnFinished(new EventDelegate(this, "PanelVSDismissOnFinish"));
                    UILabel _text = this.panelVSTurnOnline.Find("Label").GetComponent<UILabel>();
                    UITexture texture = this.panelVSTurnOnline.Find("turn").GetComponent<UITexture>();
                    // Two round indices make one displayed round (one turn each), so roundIndex 0
                    // and 1 both show round 1.
                    int roundNum = GameVar.roundIndex / 2;
                    _text.text = "" + (roundNum + 1);
                    texture.mainTexture = turnTexture[playerCurrent];
                    // The local player's turn in the fifth round (roundNum 4) uses turnTexture[2]
                    // instead of turnTexture[0].
                    if ((playerCurrent == 0) && (roundNum == 4))
                    {
                        texture.mainTexture = turnTexture[2];
                    }
                    _text.MakePixelPerfect();
                    texture.MakePixelPerfect();
                    break;

                case Panels.PANEL_VS_ONLINE_GAMEOVER:
                    this.isGameOver = true;
                    GameVar.SetScenePlayCount(this.sceneCurrentIndex);
                    this.ShowScoreBoard(true);
                    this.panelVSOnlineGameOver.gameObject.SetActiveRecursively(true);
                    UITexture result = this.panelVSOnlineGameOver.Find("result").GetComponent<UITexture>();
                    // gameResult starts at 1 for the result art, so result n uses resultTexture[n
                    // - 1].
                    result.mainTexture = this.resultTexture[GameVar.gameResult - 1];
                    result.MakePixelPerfect();
                    this.panelVSOnlineGameOver.Find("level").GetComponent<UILabel>().text = "Lv." + ItemManager.Instance().GetLevel(Var.ID_SELF);
                    this.panelVSOnlineGameOver.Find("name").GetComponent<UILabel>().text = ItemManager.Instance().GetName(Var.ID_SELF);
                    this.panelVSOnlineGameOver.Find("head").GetComponent<UISprite>().spriteName = "head" + ItemManager.Instance().GetIconIndex(Var.ID_SELF);
                    GameObject okTitle = this.panelVSOnlineGameOver.Find("win").gameObject;
                    GameObject failTitle = this.panelVSOnlineGameOver.Find("lose").gameObject;
                    GameObject drawTitle = this.panelVSOnlineGameOver.Find("draw").gameObject;
                    okTitle.SetActiveRecursively(false);
                    failTitle.SetActiveRecursively(false);
                    drawTitle.SetActiveRecursively(false);

                    if (GameVar.gameResult == Var.PVP_RESULT_WIN)
                    {
                        okTitle.SetActiveRecursively(true);
                        RiseSdk.Instance.ShowAd("custom");
                        HomeKey.handAd = true;
                        if (this.soundManager != null)
                        {
                            this.soundManager.PlaySound(SoundIds.SOUND_WIN);
                        }
                    }
                    else if (GameVar.gameResult == Var.PVP_RESULT_LOSE)
                    {
                        failTitle.SetActiveRecursively(true);
                        if (this.soundManager != null)
                        {
                            this.soundManager.PlaySound(SoundIds.SOUND_LOSE);
                        }
                    }
                    else
                    {
                        drawTitle.SetActiveRecursively(true);
                    }
                    // The coin and XP pop-ups play only for positive rewards; otherwise they are
                    // hidden.
                    int coin = ItemManager.Instance().GetRewardCoin();
                    if (coin > 0)
                    {
                        Transform effectTransform = this.panelVSOnlineGameOver.Find("effectCoin");
                        effectTransform.GetComponent<UILabel>().text = "+" + coin + " Gold";
                        TweenPosition tp = effectTransform.GetComponent<TweenPosition>();
                        TweenAlpha ta = effectTransform.GetComponent<TweenAlpha>();
                        TweenScale ts = effectTransform.GetComponent<TweenScale>();
                        tp.ResetToBeginning();
                        ta.ResetToBeginning();
                        ts.ResetToBeginning();
                        tp.PlayForward();
                        ta.PlayForward();
                        ts.PlayForward();
                    }
                    else
                    {
                        this.panelVSOnlineGameOver.Find("effectCoin").gameObject.SetActiveRecursively(false);
                    }
                    int expr = ItemManager.Instance().GetRewardExpr();
                    if (expr > 0)
                    {
                        Transform effectTransform = this.panelVSOnlineGameOver.Find("effectExpr");
                        effectTransform.GetComponent<UILabel>().text = "+" + expr + "XP";
                        TweenPosition tp = effectTransform.GetComponent<TweenPosition>();
                        TweenAlpha ta = effectTransform.GetComponent<TweenAlpha>();
                        TweenScale ts = effectTransform.GetComponent<TweenScale>();
                        tp.ResetToBeginning();
                        ta.ResetToBeginning();
                        ts.ResetToBeginning();
                        tp.PlayForward();
                        ta.PlayForward();
                        ts.PlayForward();
                        Debug.Log("true");

                    }
                    else
                    {
                        this.panelVSOnlineGameOver.Find("effectExpr").gameObject.SetActiveRecursively(false);
                        Debug.Log("false");

                    }
                    // The buttons and the opponent card stay hidden at first. HideScoreBoard at
                    // 1.8 s and VsOnlineGameOver at 2.4 s bring the final layout in.
                    this.panelVSOnlineGameOver.Find("oppo").gameObject.SetActiveRecursively(false);
                    this.panelVSOnlineGameOver.Find("rewardBg").gameObject.SetActiveRecursively(false);
                    this.panelVSOnlineGameOver.Find("btRematch").gameObject.SetActiveRecursively(false);
                    this.panelVSOnlineGameOver.Find("btBack").gameObject.SetActiveRecursively(false);
                    this.panelVSOnlineGameOver.Find("btCoin").gameObject.SetActiveRecursively(false);
                    this.panelVSOnlineGameOver.Find("btShop").gameObject.SetActiveRecursively(false);
                    this.panelVSOnlineGameOver.GetComponent<UIButton>().enabled = true;
                    this.UnEquipArrow();
                    Invoke("HideScoreBoard", 1.8f);
                    Invoke("VsOnlineGameOver", 2.4f);
                    break;

                case Panels.PANEL_VS_ONLINE_REMATCH:
                    // A profile dialog is closed first so it does not cover the rematch request.
                    if (this.dialogProfile.gameObject.active)
                    {
                        this.ShowPanel(Panels.PANEL_DIALOG_PROFILE, false);
                    }
                    this.panelVSOnlineRematch.gameObject.SetActiveRecursively(true);
                    this.panelVSOnlineRematch.Find("panel/bar/TextScore").GetComponent<UILabel>().text = ItemManager.Instance().GetName(Var.ID_OPPO) + " asks for a rematch. Will you accept it?";
                    break;

                case Panels.PANEL_DIALOG_PROFILE:
                    this.dialogProfile.gameObject.SetActiveRecursively(true);
                    break;
            }
            // Showing returns here, so the pause check below runs only when a panel is hidden.
            return;
        }
        switch (panelType)
        {
            case Panels.PANEL_GAME_BEGIN:
                GameHelper.DismissDialog(this.panelGameBegin);
                // Dismissing the begin, game-over and VS game-over panels resets the saved scale
                // to 1, so the resume below always runs play at normal speed.
                this.pausedTimeScale = 1f;
                // After the begin panel closes, an unfinished tutorial starts at step 0; otherwise
                // the notice tips for this level are shown.
                if (!GameHelper.isTutorialShowed && !GameVar.IsTutorialOperateShowed(2))
                {
                    this.tutorialText.gameObject.SetActiveRecursively(true);
                    this.tutorialText.text = Var.tutorialText[0];
                    this.tutorialText.MakePixelPerfect();
                }
                else
                {
                    ShowNoticeTips();
                }
                break;

            case Panels.PANEL_GAME_OVER:
                GameHelper.DismissDialog(this.panelGameOver);
                this.pausedTimeScale = 1f;
				Platform.HideFeatureView();
                break;

            case Panels.PANEL_GAME_PAUSED:
                Platform.HideFeatureView();
                GameHelper.DismissDialog(this.panelGamePaused);
                break;

            case Panels.PANEL_BUY:
                GameHelper.DismissDialog(this.panelBuyCoins);
                break;

            case Panels.PANEL_VS:
            case Panels.PANEL_VS_ONLINE:
            case Panels.PANEL_VS_ONLINE_GAMEOVER:
            case Panels.PANEL_VS_ONLINE_REMATCH:
                break;

            case Panels.PANEL_GAME_OVER_VS:
                GameHelper.DismissDialog(this.panelGameOverVS);
                this.pausedTimeScale = 1f;
				Platform.HideFeatureView();
                break;

            case Panels.PANEL_PURCHASE:
                GameHelper.DismissDialog(this.panelPurchase);
                break;

            case Panels.PANEL_WARNING:
                GameHelper.DismissDialog(this.dialogWarning);
                break;

            case Panels.PANEL_RATE:
                GameHelper.DismissDialog(this.panelRate);
                break;

            case Panels.PANEL_DIALOG_PROFILE:
                GameHelper.DismissDialog(this.dialogProfile);
                break;
        }
        // Play resumes only when no blocking panel remains. Panels still in their dismiss
        // animation do not count, because HasPanelActive skips them.
        this.Pause(HasPanelActive());
    }

    /// <summary>
    /// Showing the scoreboard hides its button and shows the panel at alpha 0. Hiding dismisses the
    /// panel and shows the button again.
    /// </summary>
    public void ShowScoreBoard(bool visible)
    {
        if (visible)
        {
            this.buttonScoreBoard.SetActiveRecursively(false);
            this.panelScoreBoard.SetActiveRecursively(true);
            this.panelScoreBoard.GetComponent<UIWidget>().alpha = 0;
            this.panelScoreBoard.transform.Find("hide").GetComponent<UISprite>().spriteName = "shit";
        }
        else
        {
            GameHelper.DismissDialog(this.panelScoreBoard);
            this.buttonScoreBoard.SetActiveRecursively(true);
        }
    }

    public void ShowSeagullOrNot(int scene_index)
    {
        // Scene indices outside 0 to Var.MAX_SCENE_COUNT - 1 leave the seagull effect as it was.
        if (scene_index >= 0 && scene_index < Var.MAX_SCENE_COUNT)
        {
            if (Var.is_seagul_show[scene_index])
            {
                this.seagullEffect.SetActiveRecursively(true);
            }
            else
                this.seagullEffect.SetActiveRecursively(false);
        }
    }

    public void ShowTips(string text, Color color)
    {
        this.textTips.gameObject.SetActiveRecursively(true);
        this.textTips.color = color;
        this.textTips.text = text;
    }

    /// <summary>
    /// Starts an online turn: GameVar.isMyTurn sets the active side and whether touch is allowed.
    /// It then resets the countdown and aiming, shows the shooter's bow, sets the wind and
    /// equipment and opens the turn banner.
    /// </summary>
    public void StartVsOnlineRound()
    {
        this.playerCurrent = (GameVar.isMyTurn ? 0 : 1);
        touchable = GameVar.isMyTurn;
        this.targetSetPositionTarget.InitPositions();
        this.arrowState = GameState.Idle;
        this.arrowChangeToState = GameState.Idle;
        this.timeCountingDown = Var.TIME_VS_ONLINE;//这里设置倒计时的时间
        this.playerAiming.Init();
        this.HideTips();
        // The local player uses their own bow and the equipped arrow; the opponent's turn only
        // shows the opponent's bow.
        if (this.playerCurrent == 0)
        {
            this.ChangeBow(ItemManager.Instance().GetBowIndex(Var.ID_SELF));
            this.playerAiming.ChangeArrowIndex(GameVar.GetArrowIndex());
        }
        else
        {
            this.ChangeBow(ItemManager.Instance().GetBowIndex(Var.ID_OPPO));
        }

        this.ResetAirSpeed();
        this.ShowEffectStatus();

        this.targetSetPositionTarget.InitPositions();
        this.ShowPanel(Panels.PANEL_VS_ONLINE, true);
        // From the second round index on, the scoreboard opens along with the banner.
        if (GameVar.roundIndex != 0)
        {
            ShowScoreBoard(true);
        }
    }

    /// <summary>
    /// An equipped special arrow lasts for one game: when a game ends it is marked used and the
    /// arrow switches back to index 0.
    /// </summary>
    private void UnEquipArrow()
    {
        int arrowEquipment = GameVar.GetArrowIndex();
        if (arrowEquipment != 0)
        {
            GameVar.SetArrowUsed(arrowEquipment);
            this.playerAiming.ChangeArrowIndex(0);
        }
        arrowEquipment = 0;
    }

    /// <summary>
    /// Called every frame from Update. In Idle, right after the first shot of a single-player level
    /// (one shot below the starting cap), it clears DialogReady's in-game flag and re-applies the
    /// equipped arrow. It repeats every frame while that condition holds.
    /// </summary>
    private void CheckArrowFirst()
    {

        if ((arrowState == GameState.Idle) && (countTotalShoot == (countTotalShoot_tempsign - 1)))
        {
            global::DialogReady.useingame = false;
            int _arrowEquipIndex = GameVar.GetArrowIndex();
            playerAiming.ChangeArrowIndex(_arrowEquipIndex);
            ShowEffectStatus();
        }
    }

	/// <summary>
	/// Re-applies the arrow GameVar reports as equipped and refreshes the equipment display, for
	/// callers outside this class.
	/// </summary>
	public void ChangeArrowState()
	{
		int _arrowEquipIndex = GameVar.GetArrowIndex();
        playerAiming.ChangeArrowIndex(_arrowEquipIndex);
        ShowEffectStatus();
	}

	
    /// <summary>
    /// Per-frame work: holds the pause slowdown, caches coins for the game-over panels, animates
    /// the tutorial hand, runs the online countdown, counts the shown score toward its total, and
    /// moves the camera back after the Dead delay.
    /// </summary>
    private void Update()
    {
        // The scale is reapplied every frame while paused. A tiny non-zero value instead of 0
        // keeps the Time.deltaTime / Time.timeScale expressions below finite.
        if (this.paused)
        {
            Time.timeScale = 0.00001F;
        }
        // The coin label is refreshed only on the VS game-over panel. The single-player panel only
        // updates the cached value.
        if (this.panelGameOver.gameObject.active)
        {
            if (this.userCoins != GameVar.GetUserCoins())
            {
                this.userCoins = GameVar.GetUserCoins();
            }
        }
        else if (this.panelGameOverVS.gameObject.active && (this.userCoins != GameVar.GetUserCoins()))
        {
            this.userCoins = GameVar.GetUserCoins();
            this.panelGameOverVS.transform.Find("panel/panelBuy/btcoin/Label").GetComponent<UILabel>().text = "" + this.userCoins;
        }
        // In Idle the hand blinks, toggling its sprite every 0.2 s of real time. In other states
        // it circles and its background is shown.
        if (this.tutorialHand.gameObject.active)
        {
            if (this.arrowState == GameState.Idle)
            {
                // Dividing by timeScale turns scaled time into real time, so the blink keeps its
                // speed while play is slowed.
                this.tutorialHandTimer += Time.deltaTime / Time.timeScale;
                if (this.tutorialHandTimer >= 0.2f)
                {
                    this.tutorialHandTimer = 0f;
                    GameObject sprite = this.tutorialHand.transform.Find("Sprite").gameObject;
                    sprite.SetActiveRecursively(!sprite.active);
                }
                this.tutorialHandBg.gameObject.SetActiveRecursively(false);
            }
            else
            {
                // The hand moves 3 degrees per frame, so a full circle takes 120 frames.
                // 0.01745329 converts degrees to radians for Mathf.Sin and Mathf.Cos.
                this.tutorialHandAngle = this.tutorialHandAngle + 3f;
                // Circle of radius 30 around a point 30 below the hand's start. At angle 0 the
                // hand is exactly at its start position.
                this.tutorialHand.transform.localPosition = new Vector3(this.tutorialHandPos.x + (30f * Mathf.Sin(this.tutorialHandAngle * 0.01745329f)), (this.tutorialHandPos.y - 30f) + (30f * Mathf.Cos(this.tutorialHandAngle * 0.01745329f)), this.tutorialHandPos.z);
                this.tutorialHandBg.gameObject.SetActiveRecursively(true);
            }
        }
        // Runs every frame; CheckArrowFirst does nothing unless its Idle and first-shot conditions
        // hold.
        this.CheckArrowFirst();
        // Online turns count down only while aiming is possible (Idle, StartTouching, Touching).
        // While the arrow flies the timer stops.
        if (GameVar.gameMode == GameMode.VsOnline)
        {
            switch (arrowState)
            {
                case GameState.Idle:
                case GameState.StartTouching: //可以触摸1
                case GameState.Touching: //正在触摸2
                    this.timeCountingDown -= Time.deltaTime;//这行代码是实现倒计时
                    if (this.timeCountingDown >= 0f)
                    //倒计时为0之前可触摸，为负的话碰触不能进行反应
                        {
                            touchable = (playerCurrent == 0);
                        }
                    else
                        {
                            timeCountingDown = 0f;
                            touchable = false;
                        }
                    this.ShowNoticeTips();
                    break;
            }
			
		    // The online game-over coin label follows the live coin count while it is visible.
		    if (this.textVSOnlineGameOverCoin.gameObject.active)
		    {
			    this.textVSOnlineGameOverCoin.text = "" + GameVar.GetUserCoins();
		    }
        }
        // The shown score counts toward the active side's total. Reward, Gift and VS use the VS
        // label, and single player uses its own label.
        if ((GameVar.gameMode == GameMode.SinglePlayer) || this.playerCurrent == 0)
        {
            if (this.scoreCurrent < this.scoreTotalPlayer0)
            {
                // The step is 20 points per second of game time, and the else branch snaps to the
                // total, so the shown score never stays above it.
                this.scoreCurrent += 20f * Time.deltaTime;
            }
            else
            {
                this.scoreCurrent = this.scoreTotalPlayer0;
            }
            if (GameVar.gameMode == GameMode.Reward || GameVar.gameMode == GameMode.Gift)
            {
                this.textScoreVSContainer.text = "" + (int)this.scoreCurrent;
            }
            else if (GameVar.gameMode == GameMode.Vs)
            {
                this.textScoreVSContainer.text = "" + (int)this.scoreCurrent;
            }
            else
            {
                this.textScoreCurrent.text = "" + (int)this.scoreCurrent;
            }
            // After a shot, the camera returns on its own timeDeadShow seconds after entering
            // Dead, in real time, unless automatic return is off or a blocking panel is up.
            if ((this.arrowState == GameState.Dead) && (this.autoMoveBack && !this.HasPanelActive()))
            {
                this.timer += Time.deltaTime / Time.timeScale;
                if (this.timer > this.timeDeadShow)
                {
                    ChangeState(GameState.CameraMoveBack);
                }
            }
        }
        else
        {
            if (this.scoreCurrent < this.scoreTotalPlayer1)
            {
                this.scoreCurrent += 20f * Time.deltaTime;
            }
            else
            {
                this.scoreCurrent = this.scoreTotalPlayer1;
            }
            this.textScoreVSContainer.text = "" + (int)this.scoreCurrent;
        }
    }
    /// <summary>
    /// Updates the shot-cap counter. With showAction the sprite slides out and UpdateArrowMaxCountX
    /// changes the number and slides it back after the tween's duration; without it the number is
    /// set at once and the sprite is put back at its resting position.
    /// </summary>
    private void UpdateArrowMaxCount(bool showAction)
    {
        if (showAction)
        {
            this.arrowMaxSpriteAction.enabled = true;
            this.arrowMaxSpriteAction.PlayForward();
            this.arrowMaxSpriteAction.ResetToBeginning();
            this.arrowMaxSpriteAction.PlayForward();
            // The number changes only in UpdateArrowMaxCountX, after the outward slide has
            // finished.
            Invoke("UpdateArrowMaxCountX", this.arrowMaxSpriteAction.duration);
        }
        else
        {
            this.arrowMaxSpriteAction.enabled = false;
            this.arrowMaxText.text = "" + this.countTotalShoot;
            // Fixed resting position of the counter sprite, used when no animation runs.
            this.arrowMaxSprite.transform.localPosition = new Vector3(-137f, -78.9f, 0f);
        }
    }

    /// <summary>
    /// Invoke target from UpdateArrowMaxCount: writes the new countTotalShoot and plays the slide
    /// in reverse to bring the counter back.
    /// </summary>
    private void UpdateArrowMaxCountX()
    {
        this.arrowMaxText.text = "" + this.countTotalShoot;
        this.arrowMaxSpriteAction.enabled = true;
        this.arrowMaxSpriteAction.PlayReverse();
        this.arrowMaxSpriteAction.ResetToBeginning();
        this.arrowMaxSpriteAction.PlayReverse();
    }



    /// <summary>
    /// Refreshes the wind labels on both top bars and the bullet and score labels for the current
    /// mode.
    /// </summary>
    private void UpdateGameText()
    {
        // Positive wind shows the arrow unflipped; zero or negative wind flips it horizontally.
        if (GameVar.airSpeed > 0)
        {
            this.spriteAirSpeed.flip = UISprite.Flip.Nothing;
        }
        else
        {
            this.spriteAirSpeed.flip = UISprite.Flip.Horizontally;
        }
        this.textAirSpeed.text = Utils.GetFloatString(GameVar.airSpeed);
        if (GameVar.airSpeed > 0)
        {
            this.spriteAirSpeedVs.flip = UISprite.Flip.Nothing;
        }
        else
        {
            this.spriteAirSpeedVs.flip = UISprite.Flip.Horizontally;
        }
        this.textAirSpeedVs.text = Utils.GetFloatString(GameVar.airSpeed);
        // VS shows the active side's bullets and both totals. Single player shows the target in
        // the total label. Reward and Gift only update the bullet count.
        if (GameVar.gameMode == GameMode.Vs)
        {
            this.textArrowCount.text = "" + ((this.playerCurrent != 0) ? this.arrowCountPlayer1 : this.arrowCountPlayer0);
            this.textScoreCurrent.text = "" + this.scoreTotalPlayer0;
            this.textScoreTotal.text = "" + this.scoreTotalPlayer1;
        }
        else if ((GameVar.gameMode == GameMode.SinglePlayer))
        {
            this.textArrowCount.text = "" + this.arrowCountPlayer0;
            this.textScoreTotal.text = "" + GameVar.dataLevel.scoreTarget;
        }
        else
        {
            this.textArrowCount.text = "" + this.arrowCountPlayer0;
        }
    }

    /// <summary>
    /// Second step of the online result screen, run through Invoke 2.4 s after the panel opens. It
    /// shows an ad every second finished game, reveals the buttons and the opponent card, and
    /// starts the coin animation for the result.
    /// </summary>
    public void VsOnlineGameOver()
    {
        GameHelper.gameTimes++;
        // This path wraps gameTimes at 2, so the full-screen ad appears every second online game.
        if (GameHelper.gameTimes >= 2)
        {
            GameHelper.gameTimes %= 2;
            Platform.ShowFullScreenSmall();
        }
        this.panelVSOnlineGameOver.GetComponent<UIButton>().enabled = true;
        this.panelVSOnlineGameOver.Find("result").gameObject.SetActiveRecursively(false);
        this.panelVSOnlineGameOver.Find("rewardBg").gameObject.SetActiveRecursively(true);
        this.panelVSOnlineGameOver.Find("btBack").gameObject.SetActiveRecursively(true);
        this.panelVSOnlineGameOver.Find("btCoin").gameObject.SetActiveRecursively(true);
        this.panelVSOnlineGameOver.Find("btShop").gameObject.SetActiveRecursively(true);
        Transform rematchButton = this.panelVSOnlineGameOver.Find("btRematch");
        rematchButton.gameObject.SetActiveRecursively(true);
        // The rematch button starts at scale zero, and its TweenScale grows it in.
        rematchButton.localScale = Vector3.zero;
        UIButton rematchButtonReal = rematchButton.GetComponent<UIButton>();
        rematchButtonReal.enabled = true;
        // When the opponent has left (ItemManager.is_oppo_left), rematch is disabled and its alpha
        // pulse is turned off.
        rematchButtonReal.isEnabled = !ItemManager.is_oppo_left;
        rematchButtonReal.state = (ItemManager.is_oppo_left ? UIButtonColor.State.Disabled : UIButtonColor.State.Normal);
        TweenScale ts = rematchButton.GetComponent<TweenScale>();
        ts.ResetToBeginning();
        ts.PlayForward();
        rematchButton.GetComponent<TweenAlpha>().enabled = !ItemManager.is_oppo_left;
        Transform failText = this.panelVSOnlineGameOver.Find("lose");
        Transform oppo = this.panelVSOnlineGameOver.Find("oppo");
        oppo.gameObject.SetActiveRecursively(true);
        oppo.Find("level").GetComponent<UILabel>().text = "Lv." + ItemManager.Instance().GetLevel(Var.ID_OPPO);
        oppo.Find("name").GetComponent<UILabel>().text = ItemManager.Instance().GetName(Var.ID_OPPO);
        oppo.Find("player/head").GetComponent<UISprite>().spriteName = "head" + ItemManager.Instance().GetIconIndex(Var.ID_OPPO);
        GameObject rewardBg = this.panelVSOnlineGameOver.Find("rewardBg").gameObject;
        CoinEffect coinEffect = rewardBg.GetComponent<CoinEffect>();
        // CoinEffect.Init gets different arguments for a win, a loss and a draw; the draw uses
        // EntryFee * 2 instead of RewardCoin.
        if (GameVar.gameResult == Var.PVP_RESULT_WIN)
        {
            coinEffect.Init(true, GameVar.RewardCoin, 2.5f, false, failText, null, true, false);
        }
        else if (GameVar.gameResult == Var.PVP_RESULT_LOSE)
        {
            coinEffect.Init(true, GameVar.RewardCoin, 2.5f, false, null, oppo, false, true);
        }
        else
        {
            coinEffect.Init(true, GameVar.EntryFee * 2, 2.5f, false, failText, oppo, true, true);
        }
        TweenScale ts2 = rewardBg.GetComponent<TweenScale>();
        ts2.ResetToBeginning();
        ts2.PlayForward();
    }
}
