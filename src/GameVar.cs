/*
 * Keeps the player's progress and the current match state in static fields, and saves them to
 * Unity PlayerPrefs under fixed string keys. init loads every saved value once, guarded by the
 * initiliazed flag. Most getters and setters call it first, so the first access from anywhere
 * fills the cache, and the setters then update the field and write the same key back. Shop
 * purchases and equip choices are stored as small integer or bool statuses per item, while level
 * scores, stars and unlock counts go straight to PlayerPrefs with no cache. The PvP part takes
 * match, shot and opponent responses, fills a shared two-row score table, and works out the winner
 * and an AI aim offset from it.
 */
using System;
using zenradex;
using UnityEngine;

/// <summary>
/// Static-only holder: every member is static and no instance state exists, so all callers share
/// one copy of these values for the whole run.
/// </summary>
public class GameVar
{
    /// <summary>
    /// Ticks in one day (a DateTime tick is 100 ns, so 86400 s × 10,000,000). SetRewardLevelTime
    /// divides by it to get whole day numbers, and init adds twice this value for a two-day sale
    /// window.
    /// </summary>
    public const long DAY = 864000000000L;
    /// <summary>
    /// Seconds in one day. The bonus code divides server time by it, so two times on the same day
    /// give the same quotient.
    /// </summary>
    private const long XDAY = 86400L;
    private static float _airSpeed = 0f;
    private static int bonusCount;
    public static bool bulleye_enabled = true;
    /// <summary>
    /// Time the current login-bonus streak began, kept as a string as it is saved with
    /// PlayerPrefs.SetString. init defaults it to "0", and the bonus code treats unparsable text as
    /// "now".
    /// </summary>
    private static string bonusTime;
    /// <summary>
    /// Key passed to ItemManager.GetMap in SetMatchResponse, so it must be set before a match
    /// response arrives.
    /// </summary>
    public static int contestType = -1;
    private static int defaultBow = 0;
    private static int defaultCharacter = 0;
    public static DataLevel dataLevel;
    public static int EntryFee = 0;
    public static GameMode gameMode = GameMode.Single;
    /// <summary>
    /// -1 means no result yet, matching what CalcuGameResult returns before the final round.
    /// </summary>
    public static int gameResult = -1;
    private static bool initiliazed = false;
    private static bool is_icon_changed = false;
    public static bool isFirstOpen = false;
    public static bool isMusicOn = true;
    public static bool isMyTurn = false;
    private static bool isNoticeChritstmasShow = false;
    private static bool isSnowButtonClicked = false;
    private static bool isSnowOn = true;
    public static bool isSoundOn = true;
    public static int levelBig = 0;

    public static int preLevelBig = 0;

    public static int levelSmall = 20;
    public static int max_login_days = 0;
    private static bool moregamenotification = false;
    /// <summary>
    /// Same default as the PlayerPrefs fallback in init, so the value is alike before and after
    /// loading.
    /// </summary>
    private static int onSaleBowIndex = 0x02;
    private static int OnSaleBuyCount = 0;
    /// <summary>
    /// Absolute end of the sale in DateTime ticks, not a duration. GetTimeOnSaleLeft subtracts the
    /// current ticks from it.
    /// </summary>
    private static long onSaleTime;
    private static int onSaleType = 0;
    public static Vector3 pvpAimPos;
    public static int pvpArrowIndex = 0;
    public static bool pvpNextIsMyTurn = false;
    public static CCGameData pvpNextRoundData = null;
    public static int pvpNextRoundIndex = -1;
    public static int pvpType = -1;
    public static int RewardCoin = 0;
    /// <summary>
    /// Per-ring hit counters. Both GetRingCount and SetRingCount check indices against this length.
    /// </summary>
    private static int[] ringCount = new int[12];
    public static int roundIndex = -1;
    private static int[] sceneCount = new int[5];
    public static float scoreCurrent;
    /// <summary>
    /// Row 0 holds this player's per-round scores and row 1 the opponent's. SetScoreArray fills
    /// only columns 0 to 4, and GetTotalScore sums the first Var.SCORE_COUNT columns.
    /// </summary>
    public static int[,] scoreArray = new int[2, 20];
    public static int scoreTarget;
    /// <summary>
    /// Arrow statuses: 0 means not held (SetArrowUsed), 1 is set by a paid purchase, and 2 is the
    /// value the equip lookups search for. The equip paths demote any other 2 to 1 when one entry
    /// is raised to 2.
    /// </summary>
    private static int[] statusArrow = new int[10];
    private static bool[] statusBow = new bool[5];
    private static bool[] statusCharacter = new bool[2];
    /// <summary>
    /// Part statuses use the same 0/1/2 scheme as arrows. GetParticleEquip looks only at indices 3
    /// to 5.
    /// </summary>
    private static int[] statusParts = new int[6];
    /// <summary>
    /// Scope statuses use the 0/1/2 scheme. init forces index 0 to 2 when no saved entry is 2, so a
    /// selection always exists after loading.
    /// </summary>
    private static int[] statusMiaoZhunJing = new int[5];
    private static bool[] statusVS = new bool[5];
    public static Vector3 oppAimPos;
    private static int userCoins = 0;
    /// <summary>
    /// DifficultyLevelChange wraps between these bounds, giving the five levels 0 to 4.
    /// </summary>
    private static int VS_DIFFICULTY_MAX_LEVEL = 4;
    private static int VS_DIFFICULTY_MIN_LEVEL = 0;
    private static int VSDifficultyLevel = 0;
    private static int vsonline_index = 0;
    public static CCGameData vsOnlineData = null;
    /// <summary>
    /// no_wind_num and no_wind_price are parallel arrays: entry k is a pack of no_wind_num[k] items
    /// for no_wind_price[k] coins, for example 9 for 700. zoom_num and zoom_price follow the same
    /// pairing.
    /// </summary>
    public static int[] no_wind_num = new int[] { 1, 9, 25, 60 };
    public static int[] no_wind_price = new int[] { 100, 700, 2000, 4500 };
    public static int[] zoom_num = new int[] { 1, 9, 25, 60 };
    public static int[] zoom_price = new int[] { 100, 700, 2000, 4500 };
    public static string[] item_info = { "Wind Effect will be removed once when you use the item.", "Maximum of zoom will be applied once when you use the item." };

    /// <summary>
    /// Built from item_info during static initialisation, which runs in declaration order.
    /// item_info must therefore stay declared above this line, or this array would read a null
    /// array.
    /// </summary>
    public static string[] item_des = { item_info[0] + "\n\nAvailable: 1 round", item_info[1] + "\n\nAvailable: 1 round" };

    public static int item_num_no_wind = 0;
    public static int item_num_zoom = 0;

    public static bool isNoWindState = false;
    public static bool isZoomLargeState = false;

    private static CCScoreArray scoreA = new CCScoreArray();
    private static CCScoreArray scoreB = new CCScoreArray();


    public static bool PressNextEnterScence = false;

    public static int RewardExp = 50;

    public static int pvpTimes = 0;
    public static int pvpWinTimes = 0;

    public static int getBigLevelIndex(int i)
    {
        if (i >= 1 && i <= 17 || i >= 79 && i <= 93 || i >= 140 && i <= 150)
        {
            return 0;
        }
        else if (i >= 18 && i <= 38 || i >= 94 && i <= 110)
        {
            return 1;
        }
        else if (i >= 39 && i <= 56 || i >= 111 && i <= 121)
        {
            return 2;
        }
        else if (i >= 54 && i <= 78 || i >= 122 && i <= 139)
        {
            return 3;
        }

        return 0;
    }
    public static int DifficultyGet()
    {
        if (!initiliazed)
        {
            init();
        }

        return VSDifficultyLevel;
    }

    public static int DifficultyLevelChange(int ratio)
    {
        VSDifficultyLevel += ratio;
        if (VSDifficultyLevel < VS_DIFFICULTY_MIN_LEVEL)
            VSDifficultyLevel = VS_DIFFICULTY_MAX_LEVEL;

        if (VSDifficultyLevel > VS_DIFFICULTY_MAX_LEVEL)
            VSDifficultyLevel = VS_DIFFICULTY_MIN_LEVEL;
        return VSDifficultyLevel;

    }

    public static void DifficultyLevelSave()
    {
        PlayerPrefs.SetInt("VSDifficultyLevel", VSDifficultyLevel);
    }

    public static int GetArrowIndex()
    {
        if (DialogReady.useingame)
        {
            return DialogReady.Try_ArrowId;
        }

        init();

        // Returns the first arrow with status 2 or higher, or arrow 0 when none has one.
        for (int i = 0; i < 10; ++i)
        {
            if (statusArrow[i] >= 2)
            {
                return i;
            }
        }
        return 0;
    }

    public static float airSpeed
    {
        get
        {
            return _airSpeed;
        }
        set
        {
            _airSpeed = value;
        }
    }


    public static int GetArrowStatus(int index)
    {
        return statusArrow[index];
    }

    public static int GetBonusCount()
    {
        if (!initiliazed)
        {
            init();
        }
        long timeNow = Platform.GetServerTime();
        // Platform.GetServerTime reports -1 when no server time is available. Then nothing can be
        // judged, so -1 is returned.
        if (timeNow == -1)
        {
            return -1;
        }

        long timeTemp = 0;
        // If the stored start time doesn't parse, it is treated as now, so xdays becomes 0.
        if (!long.TryParse(bonusTime, out timeTemp))
        {
            timeTemp = timeNow;
        }

        // Counts the day boundaries between the streak start and now. bonusTime keeps the streak's
        // first day while the streak continues, so xdays grows by one each calendar day. Example:
        // the streak began on day 100 with bonusCount 2, and today is day 103. Then xdays is 3,
        // equal to bonusCount + 1, so 3 is returned.
        long xdays = timeNow / XDAY - timeTemp / XDAY;

        // Never claimed (-1), or a day was skipped: for example bonusCount 2 with xdays 4 starts
        // over at 0. A stored time of "0" against a real server time also gives a huge xdays and
        // lands here.
        if (bonusCount == -1 || xdays > bonusCount + 1)
        {
            return 0;
        }
        else if (xdays == bonusCount + 1)
        {
            return bonusCount + 1;

        }
        else if (xdays < bonusCount + 1)
        {
            return -1;
        }
        else
        {
            return bonusCount;
        }
    }

    public static int GetBonusCountAlreadyGot()
    {
        return bonusCount;
    }

    public static int GetBowEquipIndex()
    {
        return defaultBow;
    }

    public static bool GetBowsBuyStatus(int bowIndex)
    {
        return statusBow[bowIndex];
    }

    public static int GetCharacterIndex()
    {
        return defaultCharacter;
    }

    public static bool GetCharacterStatus(int index)
    {
        return statusCharacter[index];
    }

    public static string GetFacebookId()
    {
        return PlayerPrefs.GetString("facebook");
    }

    public static bool GetIsIconChanged()
    {
        if (!initiliazed)
        {
            init();
        }
        return is_icon_changed;
    }

    public static bool GetLevelBigLockStatus(int levelBig)
    {
        return (PlayerPrefs.GetInt("LevelBig" + levelBig, 0) == 1);
    }

    public static int GetLevelHighestScore(int levelBig, int levelSmall)
    {
        // The key packs both indices as levelBig * 100 + levelSmall: level group 2, stage 5 reads
        // "Score205". This assumes stage numbers stay below 100.
        return PlayerPrefs.GetInt("Score" + (levelBig * 100 + levelSmall));
    }

    public static int GetNewLevelHighestScore(int levelSmall)
    {
        // The key is "Score" plus the stage number alone, which is the same key the two-index form
        // uses for group 0. For example, stage 5 here and (0, 5) above both read "Score5".
        return PlayerPrefs.GetInt("Score" + levelSmall);
    }

    public static int GetLevelSmallStarCount(int levelBig, int levelSmall)
    {
        return PlayerPrefs.GetInt("StarCount" + (levelBig * 100 + levelSmall));
    }

    public static int GetNewLevelSmallStarCount(int levelSmall)
    {
        return PlayerPrefs.GetInt("StarCount" + levelSmall);
    }

    public static int GetLevelSmallStartCountTotal(int levelBig)
    {
        int sum = 0;
        // Adds up the stored stars of stages 0 up to Var.MAX_LEVEL_SMALL_COUNT - 1 for one group.
        // Stages never played read 0.
        for (int i = 0; i < Var.MAX_LEVEL_SMALL_COUNT; i++)
        {
            sum += GetLevelSmallStarCount(levelBig, i);
        }

        return sum;
    }

    public static int GetLevelSmallUnlockCount(int levelBig)
    {
        return PlayerPrefs.GetInt("LevelCount" + levelBig, 0);
    }

    public static int GetNewLevelSmallUnlockCount()
    {
        return PlayerPrefs.GetInt("NewLevelCount", 0);
    }

    public static int GetMaxLoginDays()
    {
        if (!initiliazed)
        {
            init();
        }
        return max_login_days;
    }

    public static bool GetMusicOn()
    {
        if (!initiliazed)
        {
            init();
        }

        return isMusicOn;
    }

    public static int GetOnSaleBowIndex()
    {
        if (!initiliazed)
        {
            init();
        }

        return onSaleBowIndex;
    }

    public static int GetOnSaleBuyCount()
    {
        if (!initiliazed)
        {
            init();
        }

        return OnSaleBuyCount;
    }

    public static int GetOnSaleType()
    {
        if (!initiliazed)
        {
            init();
        }

        return onSaleType;
    }

    public static int GetMiaoZhunJingEquip()
    {
        // Calls init without the flag check. init tests the flag itself, so repeated calls do
        // nothing after the first.
        init();
        // Matches status exactly 2 and falls back to scope 0, which init sets to 2 when no saved
        // scope has it.
        for (int i = 0; i < 5; ++i)
        {
            if (statusMiaoZhunJing[i] == 2)
            {
                return i;
            }
        }
        return 0;
    }

    public static int GetParticleEquip()
    {
        init();
        // Only parts 3 to 5 count here. The first with status 2 or higher is returned, or -1 when
        // none is.
        for (int i = 3; i < 6; ++i)
        {
            if (statusParts[i] >= 2)
            {
                return i;
            }
        }
        return -1;
    }

    public static int GetPartsStatus(int index)
    {
        return statusParts[index];
    }


    public static int GetMiaoZhunJingStatus(int index)
    {
        return statusMiaoZhunJing[index];
    }

    public static int GetMiaoZhunJingIdx()
    {
        init();

        // Same search as GetMiaoZhunJingEquip but with status 2 or higher, so any higher status
        // also counts.
        for (int i = 0; i < 5; ++i)
        {
            if (statusMiaoZhunJing[i] >= 2)
            {
                return i;
            }
        }
        return 0;
    }

    public static int GetRewardLevelTime(int level)
    {
        return PlayerPrefs.GetInt("RewardTime" + level, 0);
    }

    public static int GetRingCount(int ringIndex)
    {
        if (!initiliazed)
        {
            init();
        }
        // Out-of-range indices return 0 instead of throwing, the same as a ring that was never
        // hit.
        if ((ringIndex >= 0) && (ringIndex < ringCount.Length))
        {
            return ringCount[ringIndex];
        }
        return 0;
    }

    public static int GetScenePlayCount(int scene_index)
    {
        if (!initiliazed)
        {
            init();
        }
        // Bounded by Var.MAX_SCENE_COUNT rather than the array length, so that constant must not
        // exceed 5.
        if ((scene_index >= 0) && (scene_index < Var.MAX_SCENE_COUNT))
        {
            return sceneCount[scene_index];
        }
        return 0;
    }

    public static bool GetSoundOn()
    {
        if (!initiliazed)
        {
            init();
        }
        return isSoundOn;
    }

    public static long GetTimeOnSaleLeft()
    {
        if (!initiliazed)
        {
            init();
        }

        // Ticks differ by 10,000,000 per second, so this gives whole seconds left. With 1.5 days
        // remaining, that is 129600. The value goes negative once the sale end has passed.
        return ((onSaleTime - DateTime.Now.Ticks) / 10000000);
    }

    public static int GetUserCoins()
    {
        if (!initiliazed)
        {
            init();
        }

        return userCoins;
    }

    public static string GetUUID()
    {
        return PlayerPrefs.GetString("doodleid");
    }

    public static int GetVsOnlineSceneIndex()
    {
        if (!initiliazed)
        {
            init();
        }
        return vsonline_index;
    }

    public static bool GetVSStatus(int index)
    {
        // Out-of-range indices are refused before loading anything. GameHelper.DEBUG_VS then
        // reports every valid entry as unlocked, whatever was saved.
        if ((index < 0) || (index >= 5)) return false;

        if (!initiliazed)
        {
            init();
        }

        return GameHelper.DEBUG_VS ? true : statusVS[index];
    }

    public static void init()
    {
        // The flag is set before any loading, so a getter that runs during init sees it set and
        // doesn't start init again.
        if (!initiliazed)
        {
            initiliazed = true;

            // A new install starts with one of each item, because the fallback is 1, not 0.
            item_num_no_wind = PlayerPrefs.GetInt("item_num_no_wind", 1);
            item_num_zoom = PlayerPrefs.GetInt("item_num_zoom", 1);

            moregamenotification = (PlayerPrefs.GetInt("moregamex", 0) == 1);



		  isNoticeChritstmasShow = (PlayerPrefs.GetInt("christmasShow", 0) == 1);
		  isSnowButtonClicked = (PlayerPrefs.GetInt("IsSnowButton", 0) == 1);
		  isSnowOn = (PlayerPrefs.GetInt("IsSnowOn", 1) == 1);

            // Converts each stability value to a 0–1 fraction of the max. Multiplying by 1.0f
            // makes the division floating-point instead of integer.
            for (int i = 0; i < 5; ++i)
            {
                Var.bowStabilityProgress[i] = Var.bowStability[i] * 1.0f / Var.bowStabilityMax;
            }

            for (int i = 0; i < 5; ++i)
            {
                Var.arrowStabilityProgress[i] = Var.arrowStability[i] * 1.0f / Var.arrowStabilityMax;
            }

            for (int i = 0; i < 5; ++i)
            {
                sceneCount[i] = PlayerPrefs.GetInt("SceneCount" + i, 0);
            }

            for (int i = 0; i < 12; ++i)
            {
                ringCount[i] = PlayerPrefs.GetInt("RingCount" + i, 0);
            }

            isFirstOpen = PlayerPrefs.GetInt("firstOpen", 1) == 1;
            // The first launch opens a two-day sale window (2 × 864000000000 ticks) and clears the
            // first-open key, so later launches take the else branch.
            if (isFirstOpen)
            {
                onSaleTime = DateTime.Now.Ticks + 864000000000 * 2;//单位100ns
                PlayerPrefs.SetString("timeOnSale", onSaleTime.ToString());
                PlayerPrefs.SetInt("firstOpen", 0);
            }
            else
            {
                try
                {
                    // long.Parse throws on a missing or malformed string. The catch then starts a
                    // fresh two-day window and saves it, so onSaleTime always holds a value.
                    onSaleTime = long.Parse(PlayerPrefs.GetString("timeOnSale"));
                }
                catch (Exception ex)
                {
                    Debug.Log(ex.Message);
                    onSaleTime = DateTime.Now.Ticks + 864000000000 * 2;//单位100ns
                    PlayerPrefs.SetString("timeOnSale", onSaleTime.ToString());
                }
            }

            OnSaleBuyCount = PlayerPrefs.GetInt("OnSaleBuyCount", 0);
            onSaleType = PlayerPrefs.GetInt("OnSaleType", 0);
            onSaleBowIndex = PlayerPrefs.GetInt("OnSaleBowIndex", 0x02);

            max_login_days = PlayerPrefs.GetInt("MaxLoginDays", 0);

            GameHelper.isTutorialShowed = PlayerPrefs.GetInt("tutorial", 0) == 1;

            // -1 marks "bonus never claimed", which the bonus methods treat as a streak restart.
            bonusCount = PlayerPrefs.GetInt("BonusCount", -1);
            bonusTime = PlayerPrefs.GetString("BonusTime", string.Empty + 0);

            for (int i = 0; i < 5; ++i)
            {
                statusVS[i] = PlayerPrefs.GetInt("VS" + i, 0) == 1;
            }

            isSoundOn = PlayerPrefs.GetInt("SoundOn", 1) == 1;
            isMusicOn = PlayerPrefs.GetInt("MusicOn", 1) == 1;
            // New players start with 100 coins.
            userCoins = PlayerPrefs.GetInt("UserCoins", 100);
            VSDifficultyLevel = PlayerPrefs.GetInt("VSDifficultyLevel", 0);
            for (int i = 0; i < 5; ++i)
            {
                statusBow[i] = PlayerPrefs.GetInt("BuyBow" + i, 0) == 1;
            }

            for (int i = 0; i < 10; ++i)
            {
                statusArrow[i] = PlayerPrefs.GetInt("BuyArrow" + i, 0);
            }
            for (int i = 0; i < 6; ++i)
            {
                statusParts[i] = PlayerPrefs.GetInt("BuyPart" + i, 0);
            }
            for (int i = 0; i < 2; ++i)
            {
                statusCharacter[i] = PlayerPrefs.GetInt("BuyCharacter" + i, 0) == 1;
            }

            int idx = 0;
            for (int i = 0; i < 5; ++i)
            {
                statusMiaoZhunJing[i] = PlayerPrefs.GetInt("BuyMiaoZhunJing" + i);
                if (statusMiaoZhunJing[i] == 2)
                {
                    idx++;
                }
            }
            // The first bow, arrow and character are always owned, whatever was saved. The arrow
            // is set to 1 (held) rather than 2, so GetArrowIndex falls back to 0 only when no
            // arrow is at 2.
            statusBow[0] = true;
            statusArrow[0] = 1;
            statusCharacter[0] = true;
            if (idx == 0)
            {
                statusMiaoZhunJing[0] = 2;
            }

            defaultBow = PlayerPrefs.GetInt("BowDefault", 0);
            defaultCharacter = PlayerPrefs.GetInt("CharacterDefault", 0);
            // A saved bow that is no longer owned falls back to bow 0.
            if ((defaultBow > 0 && defaultBow < 7) && !statusBow[defaultBow])
            {
                defaultBow = 0;
            }
            vsonline_index = PlayerPrefs.GetInt("VsOnlineSceneIndex", 0);

            is_icon_changed = PlayerPrefs.GetInt("IconChange", 0) == 1;
        }
    }

    public static void InitScoreArray()
    {
        for (int i = 0; i < 2; i++)
        {
            for (int j = 0; j < 20; j++)
            {
                scoreArray[i, j] = 0;
            }
        }
    }

    public static bool IsMoreGameNotification()
    {
        if (!initiliazed)
        {
            init();
        }
        return moregamenotification;
    }

    public static bool IsNoticeChritstmasShow()
    {
        if (!initiliazed)
        {
            init();
        }
        return isNoticeChritstmasShow;
    }

    public static bool IsNoticeTargetMoveShow()
    {
        return (PlayerPrefs.GetInt("notice1", 0) == 1);
    }

    public static bool IsNoticeWindShow()
    {
        return (PlayerPrefs.GetInt("notice0", 0) == 1);
    }

    public static bool IsRateShow()
    {
        return (PlayerPrefs.GetInt("RATE", 0) == 1);
    }

    public static bool IsSnowButtonClicked()
    {
        if (!initiliazed)
        {
            init();
        }
        return isSnowButtonClicked;
    }

    public static bool IsSnowOn()
    {
        if (!initiliazed)
        {
            init();
        }
        return isSnowOn;
    }

    public static bool IsTutorialBuyShowed(int type)
    {
        return (PlayerPrefs.GetInt("tutorialBuy" + type, 0) == 1);
    }

    //help界面下需情况下次运行游戏记录
    public static void ResetTutorialFromButtonRecord()
    {
        for (int i = 0; i < 3; i++)
        {
            PlayerPrefs.SetInt("tutorialOperateButton" + i, 0);
        }
    }

    public static bool IsTutorialOperateShowed(int _type)
    {
        if (GameHelper.isTutorialFromHelpButton)
        {
            return (PlayerPrefs.GetInt("tutorialOperateButton" + _type, 0) == 1);
        }
        else if (GameHelper.isTutorialShowed)
        {
            return true;
        }
        else
        {
            return (PlayerPrefs.GetInt("tutorialOperate" + _type, 0) == 1);
        }
    }

    public static void SetTutorialOperateShowed(int _type)
    {
        if (GameHelper.isTutorialFromHelpButton)
        {
            PlayerPrefs.SetInt("tutorialOperateButton" + _type, 1);
        }
        else
        {
            PlayerPrefs.SetInt("tutorialOperate" + _type, 1);
        }
    }

    public static void saveCoins()
    {
        if (!initiliazed)
        {
            init();
        }
        PlayerPrefs.SetInt("UserCoins", userCoins);
    }

    public static void SaveCoins(int coins)
    {
        if (!initiliazed)
        {
            init();
        }
        // coins may be negative to spend. The sum is saved at once.
        userCoins += coins;
        PlayerPrefs.SetInt("UserCoins", userCoins);
    }

    public static void SaveItemNoWind(int count)
    {
        if (!initiliazed)
        {
            init();
        }
        item_num_no_wind += count;
        // Removing more items than are held floors the count at 0.
        if (item_num_no_wind <= 0)
            item_num_no_wind = 0;
        PlayerPrefs.SetInt("item_num_no_wind", item_num_no_wind);
    }

    public static void SaveItemZoom(int count)
    {
        if (!initiliazed)
        {
            init();
        }
        item_num_zoom += count;
        PlayerPrefs.SetInt("item_num_zoom", item_num_zoom);
    }

    public static void SavePvpTimes()
    {
        PlayerPrefs.SetInt("pvpTimes", pvpTimes);
        PlayerPrefs.SetInt("pvpWinTimes", pvpWinTimes);
    }
    public static void InitPvpTimes()
    {
        pvpTimes = PlayerPrefs.GetInt("pvpTimes", 0);
        pvpWinTimes = PlayerPrefs.GetInt("pvpWinTimes", 0);
    }
    public static void SaveExp(int _exp)
    {
        CCPlayer.GetSelf().SaveExp(_exp);
    }

    public static void SetArrowUsed(int arrowIndex)
    {
        init();
        // Marks a single-use arrow as gone: status 0 both in memory and in PlayerPrefs. Indices
        // outside 0–9 are ignored.
        if ((arrowIndex >= 0) && (arrowIndex < 10))
        {
            statusArrow[arrowIndex] = 0;
            PlayerPrefs.SetInt("BuyArrow" + arrowIndex, 0);
        }
    }

    public static void SetBonusCountGet()
    {
        long timeNow = Platform.GetServerTime();

        // With no server time, nothing is claimed or saved.
        if (timeNow != -1)
        {
            long timeTemp = 0;
            if (!long.TryParse(bonusTime, out timeTemp))
            {
                timeTemp = timeNow;
            }

            long xdays = timeNow / XDAY - timeTemp / XDAY;

            if (bonusCount == -1 || xdays > bonusCount + 1)
            {
                // A restart stores now as the new streak start, so the next day gives xdays 1
                // against bonusCount 0.
                bonusCount = 0;

                bonusTime = timeNow.ToString();
                // The analytics event index cycles every 31 days: streak count 33 logs EVENT_DAY_0
                // + 2.
                Platform.FlurryLogEvent((int)FlurryEvent.EVENT_DAY_0 + (bonusCount % 31));
                PlayerPrefs.SetInt("BonusCount", bonusCount);
                PlayerPrefs.SetString("BonusTime", bonusTime);
            }
            else if (xdays == bonusCount + 1)
            {
                bonusCount++;

                // Keeps the streak's original start time. xdays is always measured from the first
                // day, so count n is matched by n day boundaries.
                bonusTime = (timeTemp).ToString();
                Platform.FlurryLogEvent((int)FlurryEvent.EVENT_DAY_0 + (bonusCount % 31));

                PlayerPrefs.SetString("BonusTime", bonusTime);
                PlayerPrefs.SetInt("BonusCount", bonusCount);

                // Records the longest streak in days: bonusCount 4 is the fifth day, so
                // max_login_days becomes at least 5.
                if (max_login_days < bonusCount + 1)
                {
                    max_login_days = bonusCount + 1;
                    PlayerPrefs.SetInt("MaxLoginDays", max_login_days);
                }
            }
        }
    }
    public static void Setloginday()
    {
        max_login_days++;
        PlayerPrefs.SetInt("MaxLoginDays", max_login_days);
    }

    public static void SetEquipStatus(int type, int equipIndex, int sta)
    {
        if (type == 1)
        {
            //arrowStatus
            if ((equipIndex >= 0) && (equipIndex < 10))
            {
                statusArrow[equipIndex] = sta;
                PlayerPrefs.SetInt("BuyArrow" + equipIndex, sta);

                if (sta >= 2)
                {
                    for (int i = 0; i < 10; ++i)
                    {
                        if (i != equipIndex && statusArrow[i] == 2)
                        {
                            statusArrow[i] = 1;
                            PlayerPrefs.SetInt("BuyArrow" + i, 1);
                        }
                    }
                }
            }

        }
        else if (type == 2)
        {
            if ((equipIndex >= 0) && (equipIndex < 5))
            {
                if ((equipIndex >= 0) && (equipIndex < 5))
                {
                    statusMiaoZhunJing[equipIndex] = sta;
                    PlayerPrefs.SetInt("BuyMiaoZhunJing" + equipIndex, sta);

                    if (sta >= 2)
                    {
                        for (int i = 0; i < 5; ++i)
                        {
                            if (i != equipIndex && statusMiaoZhunJing[i] == 2)
                            {
                                statusMiaoZhunJing[i] = 1;
                                PlayerPrefs.SetInt("BuyMiaoZhunJing" + i, 1);
                            }
                        }
                    }
                }
            }

        }

        // Runs for every type, so the next GetArrowIndex uses stored status instead of the arrow
        // tried in the dialog.
        DialogReady.useingame = false;
    }

    public static void SetFacebookId(string facebook_id)
    {
        PlayerPrefs.SetString("facebook", facebook_id);
    }

    public static void SetIconChanged()
    {
        PlayerPrefs.SetInt("IconChange", 1);
    }

    public static void SetIsNoticeChritstmasShow()
    {
        if (!initiliazed)
        {
            init();
        }

        isNoticeChritstmasShow = true;
        PlayerPrefs.SetInt("christmasShow", 1);
    }

    public static void SetIsSnowButtonClicked()
    {
        if (!initiliazed)
        {
            init();
        }

        isSnowButtonClicked = true;
        PlayerPrefs.SetInt("IsSnowButton", 1);
    }

    public static void SetIsSnowOn(bool isSnowOnx)
    {
        if (!initiliazed)
        {
            init();
        }

        isSnowOn = isSnowOnx;
        PlayerPrefs.SetInt("IsSnowOn", isSnowOn ? 1 : 0);
    }

    public static void SetLevelBigLockStatus(int levelBig)
    {
        PlayerPrefs.SetInt("LevelBig" + levelBig, 1);
    }

    public static void SetLevelHighestScore(int levelBig, int levelSmall, int score)
    {
        // Keeps the best score: a new score is written only when it beats the stored one. A tie or
        // lower score leaves it as is.
        if (GetLevelHighestScore(levelBig, levelSmall) < score)
        {
            PlayerPrefs.SetInt("Score" + (levelBig * 100 + levelSmall), score);
        }
    }

    public static void SetNewLevelHighestScore(int levelSmall, int score)
    {
        if (GetNewLevelHighestScore(levelSmall) < score)
        {
            PlayerPrefs.SetInt("Score" + levelSmall, score);
        }
    }

    public static void SetLevelSmallStarCount(int levelBig, int levelSmall, int starCount)
    {
        // Stars only go up. A replay with fewer stars leaves the stored count as is.
        if (GetLevelSmallStarCount(levelBig, levelSmall) < starCount)
        {
            PlayerPrefs.SetInt("StarCount" + (levelBig * 100 + levelSmall), starCount);
        }
    }

    public static void SetNewLevelSmallStarCount(int levelSmall, int starCount)
    {
        if (GetNewLevelSmallStarCount(levelSmall) < starCount)
        {
            PlayerPrefs.SetInt("StarCount" + levelSmall, starCount);
        }
    }

    public static void SetLevelSmallUnlockCount(int levelBig, int levelId)
    {
        int c = GetLevelSmallUnlockCount(levelBig);
        if (c <= levelId)
        {
            c++;
            PlayerPrefs.SetInt("LevelCount" + levelBig, c);
        }
    }

    public static void SetNewLevelSmallUnlockCount1(int levelId)
    {
        PlayerPrefs.SetInt("NewLevelCount", levelId);
    }

    public static void SetNewLevelSmallUnlockCount(int levelId)
    {
        int c = GetNewLevelSmallUnlockCount();
        if (c <= levelId)
        {
            c++;
            PlayerPrefs.SetInt("NewLevelCount", c);
        }
    }


    public static void SetMatchResponse(CCMatchResponse response)
    {
        ItemManager.Instance().SetSelf(CCPlayer.GetSelf());

        ItemManager.Instance().SetOppoInfo(CCPlayer.GetOpponent());

        gameResult = -1;
        pvpType = -1;

        pvpNextRoundIndex = -1;
        isMyTurn = true;

        LogUtils.w("======turn:  " + isMyTurn);

        CCMap map = ItemManager.Instance().GetMap(contestType);

        EntryFee = map.EntryFee;
        RewardCoin = map.Reward;
        bulleye_enabled = map.BulleyeEnabled;

        roundIndex = 0;
        vsOnlineData = CCGameData.GetRoundState();

        airSpeed = vsOnlineData.WindSpeed;

        // Fresh score arrays reset both rows through SetScoreArray, which clears the five columns
        // it copies.
        CCScoreArray selfScores = new CCScoreArray();
        CCScoreArray oppoScores = new CCScoreArray();

        selfScores.InitScoreArray();
        oppoScores.InitScoreArray();

        SetScoreArray(0, selfScores);
        SetScoreArray(1, oppoScores);

        ItemManager.Instance().LoadSelfAchiv();

    }

    public static void SetMoreGameNotification()
    {
        if (!initiliazed)
        {
            init();
        }
        moregamenotification = true;
        PlayerPrefs.SetInt("moregamex", 1);
    }

    public static void SetMusicOn(bool on)
    {
        if (!initiliazed)
        {
            init();
        }

        isMusicOn = on;
        PlayerPrefs.SetInt("MusicOn", on ? 1 : 0);
    }

    public static void SetNoticeTargetMoveShow()
    {
        PlayerPrefs.SetInt("notice1", 1);
    }

    public static void SetNoticeWindShow()
    {
        PlayerPrefs.SetInt("notice0", 1);
    }

    public static void SetOnSaleBowIndex(int index)
    {
        if (!initiliazed)
        {
            init();
        }


        onSaleBowIndex = index;
        PlayerPrefs.SetInt("OnSaleBowIndex", onSaleBowIndex);
    }

    public static void SetOnSaleBuyCount(int count)
    {
        if (!initiliazed)
        {
            init();
        }

        OnSaleBuyCount = count;
        PlayerPrefs.SetInt("OnSaleBuyCount", OnSaleBuyCount);
    }

    public static void SetOnSaleType(int type)
    {
        if (!initiliazed)
        {
            init();
        }

        onSaleType = type;
        PlayerPrefs.SetInt("OnSaleType", onSaleType);
    }

    public static void SetPVPResponse(CCPVPResponse response)
    {
        if (response != null)
        {
            pvpType = response.Type;
            pvpArrowIndex = response.ArrowIndex;
            pvpAimPos = new Vector3(response.AimPx, response.AimPy, response.AimPz);

            SetScoreArray(0, response.ScoreA);
            SetScoreArray(1, response.ScoreB);

            Debug.Log("pvp res: " + pvpType + "  " + pvpArrowIndex);
            pvpNextIsMyTurn = true;
            pvpNextRoundIndex = response.NextRound;

            // pvpNextRoundData is cleared when the response has no round state, so stale data from
            // an earlier round can't be reused.
            if (response.HasRoundState)
            {
                pvpNextRoundData = response.RoundState;
            }
            else
            {
                pvpNextRoundData = null;
            }
        }
    }
    static float GetPvpAiPara()
    {
        int times = GameVar.pvpTimes;
        int winTimes = GameVar.pvpWinTimes;
        float ai_para=0.0f;
        if (times != 0) 
        {
            ai_para = (float)winTimes / (float)times;
        }

        return ai_para;
    }
    static Vector3 GetPvpAITargetPos()
    {
        float ai_para = GetPvpAiPara();
        Vector3 aimPos = Vector3.zero;

        int oppLevel = CCPlayer.GetOpponent().Level;

        int ra = 0;

        if (ai_para >= 0.5f)
        {
            ra = UnityEngine.Random.Range(0, 3);

            if (ra < 2)
            {
                aimPos.x = MathUtil.RandomRange(-0.03f, 0.03f);
                aimPos.y = MathUtil.RandomRange(-0.03f, 0.03f);
            }
            else
            {
                aimPos.x = MathUtil.RandomRange(-0.05f, 0.05f);
                aimPos.y = MathUtil.RandomRange(-0.05f, 0.05f);				
            }
        }
        else if(oppLevel > 70)
        {
            aimPos.x = MathUtil.RandomRange(-0.05f, 0.05f);
            aimPos.y = MathUtil.RandomRange(-0.05f, 0.05f);
        }
        else if (oppLevel > 50)
        {
            aimPos.x = MathUtil.RandomRange(-0.1f, 0.1f);
            aimPos.y = MathUtil.RandomRange(-0.1f, 0.1f);
		
        }
        else if (oppLevel > 30)
        {
            aimPos.x = MathUtil.RandomRange(-0.15f, 0.15f);
            aimPos.y = MathUtil.RandomRange(-0.15f, 0.15f);

        }
        else
        {
            aimPos.x = MathUtil.RandomRange(-0.15f, 0.15f);
            aimPos.y = MathUtil.RandomRange(-0.15f, 0.15f);
        }

        return aimPos;
    }

    public static void SetPvpOpponentPara(Vector3 pos, Vector3 target, int roundIdx)
    {		
        target = MultiTargetMgr.Instance.GetCenterPoint().position;      

        pvpType = -1;
        pvpArrowIndex = 0;
        pvpAimPos = target + GetPvpAITargetPos();
        // This fills the same fields as SetPVPResponse but for the AI's shot, with pvpNextIsMyTurn
        // false and a fresh round state.
        pvpNextIsMyTurn = false;
        pvpNextRoundIndex = roundIdx;
        pvpNextRoundData = CCGameData.GetRoundState();
    }

    public static void SetRateShow()
    {
        PlayerPrefs.SetInt("RATE", 1);
    }

    public static void SetRewardLevelTime(int level)
    {
        // Stores the current day number (ticks / DAY, about 739000 in this era), which fits in an
        // int. Comparing two stored values gives whole days elapsed.
        PlayerPrefs.SetInt("RewardTime" + level, (int)(DateTime.Now.Ticks / DAY));
    }

    public static void SetRingCount(int ringIndex)
    {
        if (!initiliazed)
        {
            init();
        }

        if ((ringIndex >= 0) && (ringIndex < ringCount.Length))
        {
            ringCount[ringIndex]++;
            PlayerPrefs.SetInt("RingCount" + ringIndex, ringCount[ringIndex]);
        }
    }

    public static void SetScenePlayCount(int scene_index)
    {
        if ((scene_index >= 0) && (scene_index < Var.MAX_SCENE_COUNT))
        {
            sceneCount[scene_index]++;
            PlayerPrefs.SetInt("SceneCount" + scene_index, sceneCount[scene_index]);
        }
    }

    public static void SetVSOnlineData()
    {
        vsOnlineData = CCGameData.GetRoundState();
    }
    public static void SetTwoScoreArray(bool isMy, int roundIdx, int score)
    {
        SetScore(isMy, roundIdx, score);
    }

    public static int CalcuGameResult()
    {

        // A result exists only at round index 9. A tie counts as a win for row 0 (this player).
        // Before that round, -1 means the match is still running.
        if (roundIndex == 9)
        {
            if (GetTotalScore(0) >= GetTotalScore(1))
            {
                return Var.PVP_RESULT_WIN;
            }
            else
            {
                return Var.PVP_RESULT_LOSE;
            }
        }
       

        return -1;
    }

    public static int GetTotalScore(int idx)
    {
        int _score = 0;

        for(int i = 0; i < Var.SCORE_COUNT; i++)
        {
            _score += scoreArray[idx , i];
        }

        return _score;
    }

    static void SetScore(bool isMy, int idx, int score)
    {
        int _index = 0;
        if (!isMy)
        {
            _index = 1;
        }
        Debug.Log("score index ===================" +idx);
        // Two consecutive round indices share one column: round 6 or 7 both write column 3.
        idx /= 2;
        scoreArray[_index, idx] = score;
    }

    public static void SetScoreArray(int index, CCScoreArray array)
    {
        if (array != null)
        {
            scoreArray[index, 0] = array.Score1;
            scoreArray[index, 1] = array.Score2;
            scoreArray[index, 2] = array.Score3;
            scoreArray[index, 3] = array.Score4;
            scoreArray[index, 4] = array.Score5;
        }
    }

    public static void SetShootResponse(CCShootResponse response)
    {
        if (response != null)
        {
            SetScoreArray(0, response.ScoreA);
            SetScoreArray(1, response.ScoreB);

            pvpNextIsMyTurn = false;
            pvpNextRoundIndex = response.NextRound;
            Debug.Log("shoot response: " + response.NextRound);

            if (response.HasRoundState)
            {
                pvpNextRoundData = response.RoundState;
            }
            else
            {
                pvpNextRoundData = null;
            }
        }
    }

    public static int SetShopEquip(int type, int index)
    {
        switch (type)
        {
            case 0:
                if (((index < 0) || (index >= 5)) || statusBow[index])
                {
                    defaultBow = index;
                    PlayerPrefs.SetInt("BowDefault", defaultBow);
                }
                return defaultBow;

            case 3:
                if (((index < 0) || (index >= 2)) || statusCharacter[index])
                {
                    defaultCharacter = index;
                    PlayerPrefs.SetInt("CharacterDefault", defaultCharacter);
                }
                return defaultCharacter;
        }
        return 0;
    }

    public static void SetSoundOn(bool on)
    {
        if (!initiliazed)
        {
            init();
        }
        isSoundOn = on;
        PlayerPrefs.SetInt("SoundOn", on ? 1 : 0);
    }

    public static void SetTimeOnSale(long timeLast)
    {
        if (!initiliazed)
        {
            init();
        }

        // timeLast is a duration in ticks measured from now, for example 2 × DAY for two more
        // days. It is stored as an absolute end time.
        onSaleTime = timeLast + (DateTime.Now.Ticks);
        PlayerPrefs.SetString("timeOnSale", onSaleTime.ToString());
    }

    public static void SetTutorialBuyShowed(int type)
    {
        PlayerPrefs.SetInt("tutorialBuy" + type, 1);
    }

    public static void SetTutorialShowed()
    {
        GameHelper.isTutorialShowed = true;
        PlayerPrefs.SetInt("tutorial", 1);
    }

    public static void SetUUID(string uuid)
    {
        PlayerPrefs.SetString("doodleid", uuid);
    }

    public static void SetVsOnlineSceneIndex(int index)
    {
        if (!initiliazed)
        {
            init();
        }

        vsonline_index = index;

        PlayerPrefs.SetInt("VsOnlineSceneIndex", index);
    }

    public static void SetVSStatus(int index)
    {
        if ((index >= 0) && (index < 5))
        {
            if (!initiliazed)
            {
                init();
            }

            statusVS[index] = true;
            PlayerPrefs.SetInt("VS" + index, 1);
        }
    }

    public static void ShoppingBuy(int type, int index, int coins)
    {
        if (type == 0)
        {
            //buy bow
            if ((index < 0) || (index >= 5)) return;

            if (statusBow[index]) return;

            statusBow[index] = true;
            PlayerPrefs.SetInt("BuyBow" + index, 1);
        }
        else if (type == 1)
        {
            //buy arrow

            if ((index < 0) || (index >= 10)) return;
            // Paid arrows arrive as held (1). A free arrow (coins 0) is selected at once (2), and
            // the loop below demotes any other selected arrow.
            if (coins > 0)
            {
                statusArrow[index] = 1;
            }
            else
            {
                statusArrow[index] = 2;
            }
            if (statusArrow[index] >= 2)
            {
                for (int i = 0; i < 10; ++i)
                {
                    if (i != index && statusArrow[i] == 2)
                    {
                        statusArrow[i] = 1;
                        PlayerPrefs.SetInt("BuyArrow" + i, 1);
                    }
                }
            }
            // Saved after the demotion loop, so the new arrow's key is written last.
            PlayerPrefs.SetInt("BuyArrow" + index, statusArrow[index]);
        }
        else if (type == 2)
        {
            //buy buy miaozhunjing
            if ((index < 0) || (index >= 5)) return;
            // Same rule as arrows: a paid scope is held (1), and a free one is selected (2) and
            // replaces the current selection.
            if (coins > 0)
            {
                statusMiaoZhunJing[index] = 1;
            }
            else
            {
                statusMiaoZhunJing[index] = 2;
            }
            if (statusMiaoZhunJing[index] >= 2)
            {
                for (int i = 0; i < 5; ++i)
                {
                    if (i != index && statusMiaoZhunJing[i] == 2)
                    {
                        statusMiaoZhunJing[i] = 1;
                        PlayerPrefs.SetInt("BuyMiaoZhunJing" + i, 1);
                    }
                }
            }
            PlayerPrefs.SetInt("BuyMiaoZhunJing" + index, statusMiaoZhunJing[index]);
        }
        else if (type == 3)
        {
            //buy character
            if ((index < 0) || (index >= 2)) return;

            statusCharacter[index] = true;
            PlayerPrefs.SetInt("BuyCharacter" + index, 1);
        }

        // Charges only for positive prices, after the item is recorded. saveCoins then saves the
        // new balance; nothing here stops it going below zero.
        if (coins > 0)
        {
            userCoins -= coins;
            saveCoins();
        }
    }
}
