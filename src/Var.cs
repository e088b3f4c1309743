/*
 * Holds the game's shared tuning data in one static class. It has integer codes for achievements,
 * equipment slots, events, dialogs, toasts, warnings and buttons, plus parallel arrays of prices,
 * stats, 0–1 progress values and shop text. Nothing is computed here: other code reads these
 * members by index, so arrays about the same kind of item (bows, arrows, parts, coin packs,
 * characters, scenes) share one index order, and each array's own length bounds its valid indices.
 * The compiler inlines const members into callers. The static arrays and fields are built when the
 * type initializes, and since none is readonly, a write from any caller changes them for the whole
 * program.
 */
using UnityEngine;

public class Var
{
    /// <summary>
    /// Achievement type codes run from 1 to 13 with no repeats. Each scene code is one above its
    /// scene index (SCENE_0 = 1 … SCENE_4 = 5, covering the five scenes of MAX_SCENE_COUNT). Each
    /// ring code is two below its ring number (RING8 = 6 … RING11 = 9).
    /// </summary>
    public const int ACHIEVEMENT_TYPE_LEVEL = 12;
    public const int ACHIEVEMENT_TYPE_LOGIN_DAYS = 13;
    public const int ACHIEVEMENT_TYPE_RING10 = 8;
    public const int ACHIEVEMENT_TYPE_RING11 = 9;
    public const int ACHIEVEMENT_TYPE_RING8 = 6;
    public const int ACHIEVEMENT_TYPE_RING9 = 7;
    public const int ACHIEVEMENT_TYPE_SCENE_0 = 1;
    public const int ACHIEVEMENT_TYPE_SCENE_1 = 2;
    public const int ACHIEVEMENT_TYPE_SCENE_2 = 3;
    public const int ACHIEVEMENT_TYPE_SCENE_3 = 4;
    public const int ACHIEVEMENT_TYPE_SCENE_4 = 5;
    public const int ACHIEVEMENT_TYPE_WINS = 10;
    public const int ACHIEVEMENT_TYPE_WINS_STREAK = 11;

    /// <summary>
    /// The six slot indices 0 to 5 equal MAX_PARTS_COUNT, which is also the length of partNames,
    /// partDesp and partsPrices.
    /// </summary>
    public const int EQUIP_ARROW_PACKAGE_INDEX = 0; // 箭包
    public const int EQUIP_NAVIGATOR_INDEX = 1; // 瞄准镜
    public const int EQUIP_STABILITY_INDEX = 2; // 稳定性
    public const int EQUIP_PARTICLE_A_INDEX = 3;
    public const int EQUIP_PARTICLE_B_INDEX = 4;
    public const int EQUIP_PARTICLE_C_INDEX = 5;

    /// <summary>
    /// Event codes are plain ints with no enum behind them, so only hand-picked values keep them
    /// apart. The level group steps by 200 (100, 300, 500, 700, 900, 1100) and the challenge group
    /// by 10 (2000, 2010, 2020).
    /// </summary>
    public const int EVENT_BUY_0 = 4000;
    public const int EVENT_BUY_1 = 4001;
    public const int EVENT_CHALLENGE_BUY_ONE_MORE = 2020;
    public const int EVENT_CHALLENGE_CLICK = 2000;
    public const int EVENT_CHALLENGE_COMPLETE = 2010;
    public const int EVENT_LEVEL_BUY_ONE_MORE = 5000;
    public const int EVENT_LEVEL_CLICK = 100;
    public const int EVENT_LEVEL_COMPLETE = 300;
    public const int EVENT_LEVEL_FULLSCORE = 1100;
    public const int EVENT_LEVEL_STAR1 = 500;
    public const int EVENT_LEVEL_STAR2 = 700;
    public const int EVENT_LEVEL_STAR3 = 900;
    public const int EVENT_PURCHASE = 3000;
    public const int EVENT_ONSALE_BUY = 41;

    public const int EVENT_BUTTON_HELP = 51;
    public const int EVENT_BUTTON_MOREGAME = 52;
    public const int EVENT_BUTTON_RATE = 50;
    public const int EVENT_SHOP_CHARACTER = 3030;
    public const int EVENT_SHOP_PARTS = 3040;
    public const int EVNET_SHOP_ARROW = 3020;
    public const int EVNET_SHOP_BOW = 3010;

    /// <summary>
    /// The PVP event codes are the consecutive values 6001 to 6004.
    /// </summary>
    public const int EVENT_PVP_BUTTON_LOGIN = 6001;
    public const int EVENT_PVP_KICK_OFF = 6004;
    public const int EVENT_PVP_LOGIN_FAILED = 6003;
    public const int EVENT_PVP_LOGIN_SUCCESS = 6002;

    /// <summary>
    /// The value 0 also appears as ID_SELF, PVP_TYPE_NONE, STATUS_ERROR, WARN_BUY_NAVIGATOR and
    /// BUTTON_BOW, so a bare number only has meaning inside its own group.
    /// </summary>
    public const int ENENT_DAILY_LOGIN = 0;

    /// <summary>
    /// ID_SELF and ID_OPPO are 0 and 1, which makes both valid indices into any two-element array.
    /// </summary>
    public const int ID_OPPO = 1;
    public const int ID_SELF = 0;
    public const int LEVEL_STAR_TOTAL = 75;
    /// <summary>
    /// Most MAX_*_COUNT values match array lengths below: ten arrows, six parts and coin packs, two
    /// characters and five scenes. MAX_BOWTYPE_COUNT 7 matches bowNames and bowDesp, but bowPrices,
    /// bowStability and bowDistance hold five entries and bowAimSpeedRatio six, so a bow index is
    /// valid only up to each array's own length.
    /// </summary>
    public const int MAX_ARROWTYPE_COUNT = 10;
    public const int MAX_BOWTYPE_COUNT = 7;
    public const int MAX_CHARACTER_COUNT = 2;
    public const int MAX_CONNECT_TIMES = 50;
    public const int MAX_ICON_COUNT = 7;
    public const int MAX_LEVEL_BIG_COUNT = 5;
    public const int MAX_LEVEL_SMALL_COUNT = 30;
    public const int MAX_PACKAGE_COUNT = 6;
    public const int MAX_PARTS_COUNT = 6;
    public const int MAX_SCENE_COUNT = 5;
    public const int MAX_VS_LEVEL_COUNT = 5;
    /// <summary>
    /// Leave reasons and results both start at 1, leaving 0 unused. The PVP type group instead uses
    /// 0 for none and -1 for an error.
    /// </summary>
    public const int PVP_LEAVE_AFTER_GAME = 2;
    public const int PVP_LEAVE_CONNECTION = 3;
    public const int PVP_LEAVE_IN_GAME = 1;
    public const int PVP_RESULT_DRAW = 3;
    public const int PVP_RESULT_LOSE = 2;
    public const int PVP_RESULT_WIN = 1;
    public const int PVP_TYPE_AIMING = 1;
    public const int PVP_TYPE_ERROR = -1;
    public const int PVP_TYPE_NONE = 0;
    public const int PVP_TYPE_SHOOT = 2;
    public const int RATE_LEVEL = 4;
    public const int SCENE_CHRISTMAS_INDEX = 4;
    public const int SCORE_COUNT = 5;
    public const int STATUS_ERROR = 0;
    public const int STATUS_OK = 1;
    /// <summary>
    /// The heartbeat value 45 sits below the lost-connection value 70.
    /// </summary>
    public const int TIME_HEART_BEAT_NOT_RESPONSE = 45;
    public const int TIME_LOST_CONNECTION = 70;
    public const int TIME_NORMAL = 10;
    public const int TIME_VS_ONLINE = 25;
    /// <summary>
    /// The toast ids fill 101 to 113 with no gaps or repeats.
    /// </summary>
    public const int TOAST_ID_CHANGE_NAME_FAILED = 106;
    public const int TOAST_ID_CHANGE_NAME_SUCCESS = 105;
    public const int TOAST_ID_CONNECT_FAILED = 110;
    public const int TOAST_ID_LEAVE_AFTER_GAME = 102;
    public const int TOAST_ID_LEAVE_IN_GAME = 101;
    public const int TOAST_ID_LOGIN_SUCCESS = 109;
    public const int TOAST_ID_LOST_CONNECTION = 112;
    public const int TOAST_ID_MATCH_FAILED = 104;
    public const int TOAST_ID_NO_INTERNET_ACCESS = 113;
    public const int TOAST_ID_REMATCH_REJECT = 111;
    public const int TOAST_ID_REMATCH_SEND_SUCCESS = 103;
    public const int TOAST_ID_SEND_MESSAGE_FAILED = 108;
    public const int TOAST_ID_SEND_MESSAGE_SUCCESS = 107;
    public const int VS_UNLOCK_LEVEL = 9;
    /// <summary>
    /// Warning ids form two clusters, 0–5 plus 13, and 100–104. Four of them (101 to 104) equal
    /// toast ids, so the two sets are told apart only by the code path that receives them.
    /// </summary>
    public const int WARN_BUY_ARROW_MAX = 13;
    public const int WARN_BUY_ARROW1 = 5;
    public const int WARN_BUY_NAVIGATOR = 0;
    public const int WARN_BUY_STABILISER = 1;
    public const int WARN_CHRISTMAS_LEVEL = 104;
    public const int WARN_CONNECTING_SERVER = 101;
    public const int WARN_DISTANCE_PROBLEM = 3;
    public const int WARN_LEAVE_ONLINE_GAME = 100;
    public const int WARN_NO_NETWORK_ACCESS = 103;
    public const int WARN_PLEASE_WAIT = 102;
    public const int WARN_TUTORIAL_OVER = 2;
    public const int WARN_UNLOCK_LEVEL = 4;
    /// <summary>
    /// Dialog ids 1, 501 and 502 do not overlap the warning or toast ids.
    /// </summary>
    public const int DIALOG_LOADING = 1;
    public const int DIALOG_ORIGINAL_CHANGENAME = 502;
    public const int DIALOG_ORIGINAL_CHAT = 501;
    /// <summary>
    /// BUTTON_ID_BACK is -100, outside the 0–3 range of the four shop tab buttons that follow.
    /// </summary>
    public const int BUTTON_ID_BACK = -100;
    public const int BUTTON_BOW = 0;
    public const int BUTTON_ARROW = 1;
    public const int BUTTON_PART = 2;
    public const int BUTTON_CHARACTER = 3;

    /// <summary>
    /// miaozhunjingRate, miaoZhunJingFOV and miaoZhunJingPrices each hold five entries on one
    /// index. From index 0 to 4, the rate rises from 0 to 30, the FOV drops by 2 per step from 30
    /// to 22, and the price rises by 1000.
    /// </summary>
    public static int[] miaozhunjingRate = new int[] { 0, 10, 15, 20, 30 };
    public static int[] miaoZhunJingFOV = new int[] { 30, 28, 26, 24, 22 };
    /// <summary>
    /// The six entries line up with a level 0 at no cost plus the Lv.1 to Lv.5 listed in
    /// partDesp[0], the slot at EQUIP_ARROW_PACKAGE_INDEX.
    /// </summary>
    public static int[] arrowPackagePrices = new int[] {
        0,
        3000,
        10000,
        20000,
        40000,
        60000
    };
    public static int[] miaoZhunJingPrices = new int[] {
        0,
        1000,
        2000,
        3000,
        4000
    };
    /// <summary>
    /// Both arrays hold five fractions between 0 and 1 that only increase.
    /// </summary>
    public static float[] aimZoomProgress = new float[] {
        0.1f,
        0.2f,
        0.3f,
        0.4f,
        0.6f
    };
    public static float[] aimStabilityProgress = new float[] {
        0.1f,
        0.4f,
        0.7f,
        0.8f,
        0.9f
    };
    /// <summary>
    /// The prices follow arrow index order, not a rising scale: index 7 costs 1000 while index 8
    /// costs 950.
    /// </summary>
    public static int[] arrowPrices = new int[] {
        0,
        200,
        300,
        500,
        600,
        700,
        900,
        1000,
        950,
        1225
    };
    /// <summary>
    /// Stability reaches arrowStabilityMax (5) at index 4 and holds there through index 9.
    /// arrowStabilityProgress has only five entries.
    /// </summary>
    public static float[] arrowStability = new float[] {
        0f,
        2f,
        3f,
        4.5f,
        5f, 5f, 5f, 5f, 5f, 5f
    };
    public static int arrowStabilityMax = 5;
    public static float[] arrowStabilityProgress = new float[] {
        0f,
        0.2f,
        0.6f,
        0.8f,
        1f
    };
    /// <summary>
    /// These six multipliers start at 1 for index 0, so the first bow keeps the base aim speed.
    /// </summary>
    public static float[] bowAimSpeedRatio = new float[] {
        1f,
        1.1f,
        1.2f,
        1.4f,
        1.5f,
        1.6f
    };
    public static int[] bowDistance = new int[] {
        30,
        35,
        40,
        45,
        60
    };
    /// <summary>
    /// Distance grows to 20 at index 4 and stays at 20 for the five arrows after it.
    /// </summary>
    public static int[] arrowDistance = new int[] {
        2,
        5,
        10,
        15,
        20, 20, 20, 20, 20, 20
    };
    /// <summary>
    /// The first three values equal arrowDistance / 20 (2/20 = 0.1, 5/20 = 0.25, 10/20 = 0.5) and
    /// the last is 20/20 = 1. Index 3 (0.6) does not follow that ratio, so edit these values by
    /// hand rather than derive them.
    /// </summary>
    public static float[] arrowDistanceProgress = new float[] {
        0.1f,
        0.25f,
        0.5f,
        0.6f,
        1f
    };
    public static float[] bowDistanceProgress = new float[] {
        0.4f,
        0.5f,
        0.6f,
        0.7f,
        0.8f
    };
    /// <summary>
    /// Index 0 costs nothing, as in every other price array here.
    /// </summary>
    public static int[] bowPrices = new int[] {
        0,
        2000,
        5000,
        8000,
        20000
    };
    /// <summary>
    /// bowStabilityProgress matches bowStability / bowStabilityMax to two places: 1/6 ≈ 0.16, 3/6 =
    /// 0.5, 4/6 ≈ 0.66, 5/6 ≈ 0.83, 6/6 = 1. A change to a stability value or to the max needs the
    /// matching progress entry changed too.
    /// </summary>
    public static int[] bowStability = new int[] {
        1,
        3,
        4,
        5,
        6
    };
    public static int bowStabilityMax = 6;
    public static float[] bowStabilityProgress = new float[] {
        0.16f,
        0.5f,
        0.66f,
        0.83f,
        1f
    };
    /// <summary>
    /// These are mutable statics, not const, so a runtime write changes the value for every later
    /// reader.
    /// </summary>
    public static int BUY_ARROW_COUNT = 1;
    public static int BUY_COIN_COST = 1000;
    public static int[] characterPrices = new int[] {
        0,
        20000
    };
    /// <summary>
    /// Coin packs span four arrays on one index. For example, index 2 is 30000 coins, "LOTS OF
    /// COINS", 9.99f and "$9.99". The price float and the display string are separate, so a price
    /// change must edit both.
    /// </summary>
    public static int[] coinCount = new int[] {
        5000,
        13000,
        30000,
        65000,
        170000,
        350000
    };
    public static string[] coinDesp = new string[] {
        "COINS",
        "SOME COINS",
        "LOTS OF COINS",
        "SMALL BAG COINS",
        "LARGE BAG COINS",
        "VALUE COINS"
    };
    public static float[] coinPrices = new float[] {
        1.99f,
        4.99f,
        9.99f,
        19.99f,
        49.99f,
        99.99f
    };
    public static string[] coinStrings = new string[] {
        "$1.99",
        "$4.99",
        "$9.99",
        "$19.99",
        "$49.99",
        "$99.99"
    };
    /// <summary>
    /// Seven daily amounts that only rise, from 100 to 300.
    /// </summary>
    public static int[] dailyReward = new int[] {
        100,
        125,
        150,
        175,
        205,
        235,
        300
    };
    /// <summary>
    /// DIALOG_DISMISS_DURATIONX is 0.01 longer than DIALOG_DISMISS_DURATION.
    /// </summary>
    public static bool DEBUG = false;
    public static float DIALOG_DISMISS_DURATION = 0.2f;
    public static float DIALOG_DISMISS_DURATIONX = 0.21f;
    public static float DIALOG_STARTUP_DURATION = 0.2f;
    public static int DISABLE_ANDROID_SDK_LEVEL = 10;
    public static int DISABLE_MEMORY = 200;
    /// <summary>
    /// Both flag arrays hold eight entries, more than the five scenes: the first four are true and
    /// the rest false. SCENE_CHRISTMAS_INDEX 4 therefore reads false in each.
    /// </summary>
    public static bool[] is_scene_has_light = new bool[] {
        true,
        true,
        true,
        true,
        false,
        false,
        false,
        false
    };
    public static bool[] is_seagul_show = new bool[] {
        true,
        true,
        true,
        true,
        false,
        false,
        false,
        false
    };
    /// <summary>
    /// There is one threshold per scene, starting at 0 for the first scene. Every value stays below
    /// LEVEL_STAR_TOTAL (75).
    /// </summary>
    public static int[] LEVEL_PASS_STAR_COUNT = new int[] {
        0,
        50,
        60,
        65,
        65
    };
    public static int[] partsPrices = new int[] {
        0,
        1000,
        500,
        3000,
        4000,
        5000
    };
    /// <summary>
    /// These five entries are copied from VersionManage.Instance when Var's static fields
    /// initialize. That instance must supply at least five SceneName entries by then. Otherwise the
    /// initializer throws, the runtime reports a TypeInitializationException, and every static
    /// field of Var becomes unusable.
    /// </summary>
    public static string[] sceneNames = new string[] {
            VersionManage.Instance.SceneName[0],
            VersionManage.Instance.SceneName[1],
            VersionManage.Instance.SceneName[2],
            VersionManage.Instance.SceneName[3],
            VersionManage.Instance.SceneName[4]
    };
    /// <summary>
    /// There are four tutorial prompts, one per step.
    /// </summary>
    public static string[] tutorialText = new string[] {
        "Touch the Screen",
        "Press the screen for a long time ",
        "Move to aim at 10 Points on the target",
        "Release to shoot"
    };
    /// <summary>
    /// There are five scene unlock costs with index 0 free, the same length as sceneNames and
    /// LEVEL_PASS_STAR_COUNT.
    /// </summary>
    public static int[] unlockCoins = new int[] {
        0,
        20000,
        40000,
        60000,
        80000
    };
    /// <summary>
    /// vsOppoNames and vsOppoNamesX share an index, with all-caps and title-case spellings; a name
    /// change belongs in both.
    /// </summary>
    public static string[] vsOppoNames = new string[] {
        "GALIAZZO",
        "SIMON",
        "TOMI",
        "JAY",
        "JUSTIN"
    };
    public static string[] vsOppoNamesX = new string[] {
        "Galiazzo",
        "Simon",
        "Tomi",
        "Jay",
        "Justin"
    };
    /// <summary>
    /// There are seven bow names on the same index as bowDesp.
    /// </summary>
    public static string[] bowNames = new string[] {
        "Atlas JummingBird",
        "Phantom Gladiator",
        "Raton Valkyrie",
        "Shadowalker S3",
        "Nighthawk D27",

        "Niello composite",

        "Deluxe Christmas"
    };
    /// <summary>
    /// Descriptions embed line breaks and bracketed hex colour tags, each closed by [-]. An
    /// unclosed tag lets its colour run into the text that follows.
    /// </summary>
    public static string[] bowDesp = new string[] {
        "Entry-level Sniper Rifle\n\nIt is made of lightweight material with less power and stability\n\n[ff8800]Easy to learn but hard to get high score[-]\n\n[00ff00]Available: Permanent[-]",
        "Newbie-level Sniper rifle\n\nGold is added to make it more powerful and stable \n\n[ff8800]Easy to learn but hard to get high score[-]\n\n[00ff00]Available: Permanent",
        "Foundation-level Sniper rifle\n\nIt is made of multicomponent alloys to make it lighter and more powerful. The power and stability have improved a lot.\n\n[ff8800]A little hard to learn, but easier to get high score[-]\n\n[00ff00]Available: Permanent[-]",
        "Advanced-level Sniper rifle\n\nCarbon is added to make it lighter and more powerful. The power and stability have improved a lot.\n\n[ff8800]A little hard to learn, but easy to get high score[-]\n\n[00ff00]Available: Permanent[-]",
        "Master-level Sniper rifle\n\nIt is made of the mixture of gold and alloy to make it lighter and powerful. The power and stability have improved a lot.\n\n[ff8800]Very hard to learn, but very easy to get high score[-]\n\n[00ff00]Available: Permanent [-]",
        "Top-level Sniper rifle\n\nNiello is added to make it lighter and powerful. The power and stability have improved a lot.\n\n[ff8800]Extremrely hard to learn, but very easy to get high score[-]\n\n[00ff00]Available: Permanent [-]",
        "Christmas Sniper rifle\n\nDesigned for Christmas night. The power and stability reached its maximum.\n\n[ff8800]Extremrely hard to learn, but very easy to get high score[-]\n\n[00ff00]Available: Permanent [-]"
    };
    /// <summary>
    /// Each tip repeats the wind value in the arrowDesp entry at the same index, from -1 at index 1
    /// to -5 at index 9. Index 0 is empty, matching "Function: None". Edits to a value belong in
    /// both arrays.
    /// </summary>
    public static string[] arrowWarnTips = new string[] {
        string.Empty,
        "[00ff00]Function:Wind speed effects on bullet[-] [ffbb00]-1[-]",
        "[00ff00]Function:Wind speed effects on bullet[-] [ffbb00]-2[-]",
        "[00ff00]Function:Wind speed effects on bullet[-] [ffbb00]-3[-]",
        "[00ff00]Function:Wind speed effects on bullet[-] [ffbb00]-3.5[-]",
        "[00ff00]Function:Wind speed effects on bullet[-] [ffbb00]-4[-]",
        "[00ff00]Function:Wind speed effects on bullet[-] [ffbb00]-4.5[-]",
        "[00ff00]Function:Wind speed effects on bullet[-] [ffbb00]-5[-]",
        "[00ff00]Function:Wind speed effects on bullet[-] [ffbb00]-4.5[-]",
        "[00ff00]Function:Wind speed effects on bullet[-] [ffbb00]-5[-]"
    };
    /// <summary>
    /// There are ten arrow names on the same index as arrowPrices, arrowDesp and arrowWarnTips.
    /// </summary>
    public static string[] arrowNames = new string[]{
        "52-DB",
        "32-AB",
        "23-AP",
        "36-AR",
        "68-XHG",
        "Meteor",
        "Hooked bullet",
        "Mechanical",
        "Golden Hook",
        "Christmas Phantom"
    };
    public static string[] arrowDesp = new string[] {
        "It is prone to be affected by the wind and has poor accuracy due to its poor hardness and light weight\n\n[00ff00]Function: None\n\nAvailable: Permanent [-]",
        "It is prone to be affected by wind and has poor accuracy, because it is straight, lightweight and warp-proof\n\n[00ff00]Function:\nWind speed effects on bullet[-] [ffbb00]-1[-]\n\n[00ff00]Available: 1 Match[-]",
        "It is hard to be affected by wind and has high accuracy, because it is hard, heavy and warp-proof\n\n[00ff00]Function:\nWind speed effects on bullet[-] [ffbb00]-2[-]\n\n[00ff00]Available: 1 Match[-]",
        "It is hard to be affected by wind and has higher accuracy, because it is hard, heavy and warp-proof\n\n[00ff00]Function:\nWind speed effects on bullet[-] [ffbb00]-3[-]\n\n[00ff00]Available: 1 Match[-]",
        "It is hardly to be affected by wind and has the highest accuracy, because it is very hard, heavy, stable and warp-proof\n\n[00ff00]Function:\nWind speed effects on bullet[-] [ffbb00]-3.5[-]\n\n[00ff00]Available: 1 Match[-]",
        "It is hardly to be affected by wind and has the highest accuracy, because it is very hard, heavy, stable and warp-proof\n\n[00ff00]Function:\nWind speed effects on bullet[-] [ffbb00]-4[-]\n\n[00ff00]Available: 1 Match[-]",
        "It is hardly to be affected by wind and has the highest accuracy, because it is very hard, heavy, stable and warp-proof\n\n[00ff00]Function:\nWind speed effects on bullet[-] [ffbb00]-4.5[-]\n\n[00ff00]Available: 1 Match[-]",
        "It is hardly to be affected by wind and has the highest accuracy, because it is very hard, heavy, stable and warp-proof\n\n[00ff00]Function:\nWind speed effects on bullet[-] [ffbb00]-5[-]\n\n[00ff00]Available: 1 Match[-]",
        "It is too fast to be noticed, everyone can only see a golden flash. It is hardly to be affected by wind and has the super high accuracy.\n\n[00ff00]Function:\nWind speed effects on bullet[-] [ffbb00]-4.5[-]\n\n[00ff00]Available: 1 Match[-]",
        "You have only one chance to own it in a year. It is said that this bullet will bring people happiness and peace when it comes out. It has the highest accuracy and stability, nothing can stop it.\n\n[00ff00]Function:\nWind speed effects on bullet[-] [ffbb00]-5[-]\n\n[00ff00]Available: 1 Match[-]"
    };
    public static string[] partNames = new string[] {
        "C-115",
        "FG-230",
        "FB-350",
        " CP-560",
        "DH-710",
        "Light of Woods"
    };
    /// <summary>
    /// The first three texts describe the slots at EQUIP indices 0 to 2; the last three carry no
    /// function line.
    /// </summary>
    public static string[] partDesp = new string[] {
        "Quiver will increase the initial amount of bullets. You can upgrade it with coins.\n\n[00ff00]Function:[-]\n[00ff00]Lv.1: The initial bullet[-] [ffbb00]+1[-]\n[00ff00]Lv.2: The initial bullet[-] [ffbb00]+2[-]\n[00ff00]Lv.3: The initial bullet[-] [ffbb00]+3[-]\n[00ff00]Lv.4: The initial bullet[-] [ffbb00]+4[-]\n[00ff00]Lv.5: The initial bullet[-] [ffbb00]+5[-]\n\n[00ff00]Available: Permanent[-]",
        "Sniper rifle sight will help you shoot the bull's eye,but no longer award extra bullets.\n\n[00ff00]Function:\nThe score[-] [ffbb00]=10[-]\n\n[00ff00]Available: 1 shot[-]",
        "Stabiliser will increase the stability of Sniper rifle while shooting to get higher score.\n\n[00ff00]Function:\nSniper rifle stability [-] [ffbb00]+1[-]\n\n[00ff00]Available: 1 shot[-]",
        "Make you full of desire to fight.",
        "It looks like boundless blue sky. ",
        "It is fresh and full of vitality."
    };
    /// <summary>
    /// The names and descriptions follow the same two-entry index as characterPrices.
    /// </summary>
    public static string[] characterNames = new string[] {
        "JAY",
        "RIERA"
    };
    public static string[] characterDesp = new string[] {
        "Jay used to serve in the army. And he aspires to be a professional archer because of the zeal for archery.",
        "Riera looks attactive. Her dream is to become a professional archer due to the zeal for archery."
    };
}
