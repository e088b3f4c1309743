/*
 * The shooting core on the player: takes the touches, raises the gun, aims, fires the bullet
 * and scores where it lands; also plays the computer opponent's shots, holds the equipped
 * gun, bullet and one-shot parts, the balloons left and the current target.
 * A press in Idle raises the gun (StartTouching) for PlayerAnimation.TIME_LAGONG, then the scope
 * is up (Touching): the drag turns the gun and the aim sways less the steadier the gear is. The
 * release fires: the path is worked out at once from the aim ray through the crosshair, the wind
 * and the gear's range, and the bullet flies it (Flying) to its score (Dead); in a balloon level
 * it flies to the first balloon on its path, which bursts.
 */
using System.Collections.Generic;
using UnityEngine;

public class PlayerAiming : MonoBehaviour
{
    const float DRAG_RATIO = 0.1f;      // aim degrees per dragged pixel, per degree of the view
    const float SWAY_ANGLE = 0.6f;      // sway in degrees, divided by 1 + stability
    const float WIND_DRIFT = 0.01f;     // sideways metres per metre of flight for a wind of 1
    const float BULLET_SPEED = 25f;     // metres per second
    const float RING_WIDTH = 0.06f;     // ring width of a target at scale 1; ten rings
    const float MUZZLE = 0.5f;          // the bullet leaves this far along the aim ray
    const float RAISE_SETTLE = 0.1f;    // the scope settles this long after the raise
    const float BALLOON_RADIUS = 0.6f;  // a balloon's radius at scale 1

    // How much the bullet lowers the wind's effect, out of 10, as Var.arrowWarnTips says.
    static readonly float[] windReduction = new float[] { 0f, 1f, 2f, 3f, 3.5f, 4f, 4.5f, 5f, 4.5f, 5f };

    private static PlayerAiming _instance;

    public UISprite spriteTimeCountingDown_add;
    public UISprite spriteTimeCountingDownVs_add;
    public Transform arrowTransform;
    public Transform curTargetTransform;
    public GameController gameController;
    public CameraMove cameraMove;
    public PlayerAnimation playerAnimation;
    public GameObject chatBubble0;
    public GameObject chatBubble1;
    public BalloonPatternManager balloonPatternManager;

    private GunInfoMgr gunInfo;
    private int bowIndex;
    private int arrowIndex;
    private bool hasEquipNavigator;
    private bool hasEquipStabilizer;
    private int balloonCount;

    private Vector3 pressPosition;
    private Vector3 drag;
    private bool dragged;
    private bool released;
    private float aimTime;
    private float swayPhaseX;
    private float swayPhaseY;
    private bool releaseTextShown;

    private bool computerShot;
    private Vector3 flyingStart;
    private Vector3 flyingEnd;
    private Vector3 aimPoint;
    private float flyingTime;
    private float flyingProgress;
    private bool hitGround;
    private bool centerShoot;
    private int shotScore;
    private Transform shotTarget;
    private DestroyByContract shotBalloon;
    private readonly List<GameObject> stuckArrows = new List<GameObject>();

    public static PlayerAiming Instance()
    {
        if (_instance == null)
        {
            _instance = (PlayerAiming)FindObjectOfType(typeof(PlayerAiming));
        }
        return _instance;
    }

    private void Awake()
    {
        _instance = this;
    }

    /* The gun that is shown: the equipped one, or the opponent's in its online turn. */
    public GunInfoMgr getGunInfoMgr()
    {
        return System.Array.Find(gameController.bowMaterials, bow => bow.activeSelf).GetComponent<GunInfoMgr>();
    }

    /* A new level or round: no bullets left in the targets, the equipped bullet loaded. */
    public void Init()
    {
        DestroyAndDestoryArrows();
        arrowIndex = GameVar.GetArrowIndex();
        computerShot = false;
        flyingProgress = 0f;
        Reset();
        if (GameVar.gameMode == GameMode.VsOnline)
        {
            ShowScoreBoardRows();
        }
    }

    /* Entering Idle: the next bullet in the gun, the scope sprites and the spin off, the aim centred. */
    public void Reset()
    {
        drag = Vector3.zero;
        dragged = false;
        released = false;
        aimTime = 0f;
        releaseTextShown = false;
        spriteTimeCountingDown_add.gameObject.SetActive(false);
        spriteTimeCountingDownVs_add.gameObject.SetActive(false);
        Rotator rotator = arrowTransform.GetComponentInChildren<Rotator>();
        if (rotator != null)
        {
            rotator.enabled = false;
        }
        if (gunInfo != null)
        {
            arrowTransform.parent = gunInfo.animalGun.transform;
            arrowTransform.position = gunInfo.miaozhunxin.transform.position;
            arrowTransform.rotation = gunInfo.animalGun.transform.rotation;
        }
        arrowTransform.gameObject.SetActive(true);
    }

    public void InitSomeTargets()
    {
        MultiTargetMgr targets = MultiTargetMgr.Instance;
        if (targets == null)
        {
            targets = (MultiTargetMgr)FindObjectOfType(typeof(MultiTargetMgr));
        }
        if (targets != null)
        {
            targets.InitMultiTargets();
        }
    }

    /* Called each frame the game takes input: the press, the drag and the release. */
    public void HandleTouchEvent()
    {
        switch (gameController.arrowState)
        {
            case GameState.Prepare:
                // The level is ready once nothing covers it; the tutorial waits for its touch.
                if (!gameController.tutorialText.gameObject.activeInHierarchy || Input.GetMouseButtonDown(0))
                {
                    gameController.ChangeState(GameState.Idle);
                }
                break;

            case GameState.Idle:
                if (Input.GetMouseButtonDown(0) && gameController.ChangeState(GameState.StartTouching))
                {
                    pressPosition = Input.mousePosition;
                    drag = Vector3.zero;
                    released = false;
                    aimTime = 0f;
                    swayPhaseX = Random.value * 6.28f;
                    swayPhaseY = Random.value * 6.28f;
                    playerAnimation.PlayAnimation(PlayerAnimation.animation_lagong);
                    PlaySound(SoundIds.SOUND_LAGONG);
                }
                break;

            case GameState.StartTouching:
            case GameState.Touching:
                if (computerShot)
                {
                    break;
                }
                if (Input.GetMouseButton(0) || Input.GetMouseButtonUp(0))
                {
                    Vector3 d = Input.mousePosition - pressPosition;
                    if (d != drag)
                    {
                        dragged = true;
                    }
                    drag = d;
                }
                if (Input.GetMouseButtonUp(0))
                {
                    released = true;
                }
                break;
        }
    }

    private void Update()
    {
        if (GameVar.gameMode == GameMode.VsOnline)
        {
            UpdateVsOnlineTurn();
        }
        switch (gameController.arrowState)
        {
            case GameState.StartTouching:
                if (!computerShot)
                {
                    aimTime += Time.deltaTime;
                    if (aimTime >= PlayerAnimation.TIME_LAGONG + RAISE_SETTLE)
                    {
                        // the long press is learnt
                        GameVar.SetTutorialOperateShowed(1);
                        gameController.ChangeState(GameState.Touching);
                    }
                }
                break;

            case GameState.Touching:
                if (!computerShot && !gameController.IsInState(GameState.Flying))
                {
                    aimTime += Time.deltaTime;
                    Aim();
                    if (dragged && !releaseTextShown && !GameVar.IsTutorialOperateShowed(2))
                    {
                        releaseTextShown = true;
                        gameController.SetTutorialText(Var.tutorialText[3]);
                    }
                    if (released)
                    {
                        Fire();
                    }
                }
                break;

            case GameState.Flying:
                Fly();
                break;
        }
    }

    /* The gun (and the scope camera on it) turned by the drag and the sway. */
    private void Aim()
    {
        float perPixel = Camera.main.fieldOfView / Screen.height * DRAG_RATIO * Var.bowAimSpeedRatio[bowIndex];
        float sway = SWAY_ANGLE / (1f + GetStability());
        float yaw = drag.x * perPixel + sway * Mathf.Sin(aimTime * 1.3f + swayPhaseX);
        float pitch = -drag.y * perPixel + sway * Mathf.Sin(aimTime * 1.7f + swayPhaseY);
        gunInfo.totalGun.transform.eulerAngles = gunInfo.gunEuler + new Vector3(pitch, yaw, 0f);
    }

    /* The release: the shot's whole path and score are known now. */
    private void Fire()
    {
        released = false;
        Vector3 crossHair = UICamera.mainCamera.WorldToScreenPoint(gameController.crossHairPos.position);
        Ray ray = Camera.main.ScreenPointToRay(crossHair);
        Vector3 dir = ray.direction.normalized;

        float wind = 0f;
        if (!GameVar.isNoWindState)
        {
            wind = GameVar.airSpeed * (1f - windReduction[arrowIndex] / 10f);
        }

        Transform aimTarget = CurrentTarget();
        float aimDistance = aimTarget.position.z - ray.origin.z;
        aimPoint = ray.origin + dir * (aimDistance / dir.z);
        flyingStart = ray.origin + dir * MUZZLE;
        hitGround = false;
        centerShoot = false;
        shotTarget = null;
        shotBalloon = null;

        float range = GetRange();
        if (range + 1f < aimTarget.position.z)
        {
            // falls short: on the ground at the end of its range
            float t = (range - ray.origin.z) / dir.z;
            Vector3 p = ray.origin + dir * t;
            flyingEnd = new Vector3(p.x + wind * WIND_DRIFT * range, 0f, range);
            hitGround = true;
            shotScore = -1;
        }
        else if (GameVar.gameMode == GameMode.Reward || GameVar.gameMode == GameMode.Gift)
        {
            FireAtBalloons(ray.origin, dir, aimTarget.position.z, wind);
        }
        else if (hasEquipNavigator)
        {
            // the sight puts the bullet in the 10 ring
            shotTarget = aimTarget;
            flyingEnd = aimTarget.position;
            centerShoot = true;
            shotScore = 10;
        }
        else
        {
            shotScore = 0;
            flyingEnd = PointAt(ray.origin, dir, aimTarget.position.z, wind);
            float nearest = float.MaxValue;
            foreach (Transform target in ShootableTargets())
            {
                Vector3 p = PointAt(ray.origin, dir, target.position.z, wind);
                int score = ScoreAt(target, p);
                if (score > 0 && target.position.z < nearest)
                {
                    nearest = target.position.z;
                    shotTarget = target;
                    shotScore = score;
                    flyingEnd = p;
                }
            }
            if (shotTarget != null)
            {
                centerShoot = Distance2D(flyingEnd, shotTarget.position) < RingWidth(shotTarget) * 0.5f;
            }
        }

        gameController.AddArrow(-1);
        StartFlight(gameController.IsLastArrow(shotScore) || shotScore >= 10 ? 0 : (hitGround ? 2 : 4));
        PlaySound(SoundIds.SOUND_SHOOT);
        playerAnimation.PlayAnimation(PlayerAnimation.animation_shoot);
        if (cameraMove.shakeEffect != null)
        {
            cameraMove.shakeEffect.Shake();
        }
    }

    /* The computer's shot in an offline match: the target centre plus the offset. */
    public void SetVsTarget(bool isOpponentFirstShoot, Vector3 offset)
    {
        Reset();
        computerShot = true;
        Transform target = CurrentTarget();
        flyingStart = gunInfo.miaozhunxin.transform.position;
        flyingEnd = target.position + offset * (RingWidth(target) / RING_WIDTH);
        aimPoint = flyingEnd;
        hitGround = false;
        shotScore = ScoreAt(target, flyingEnd);
        shotTarget = shotScore > 0 ? target : null;
        centerShoot = shotScore > 0 && Distance2D(flyingEnd, target.position) < RingWidth(target) * 0.5f;
        StartFlight(isOpponentFirstShoot ? 0 : 4);
        PlaySound(SoundIds.SOUND_SHOOT);
    }

    private void StartFlight(int flyingEffect)
    {
        flyingTime = Vector3.Distance(flyingStart, flyingEnd) / BULLET_SPEED;
        flyingProgress = 0f;
        arrowTransform.parent = transform;
        arrowTransform.position = flyingStart;
        arrowTransform.rotation = Quaternion.LookRotation(flyingEnd - flyingStart);
        arrowTransform.gameObject.SetActive(true);
        gameController.ChangeState(GameState.Flying);
        cameraMove.InitSlowEffect(flyingEffect, flyingTime);
    }

    private void Fly()
    {
        flyingProgress = Mathf.Min(1f, flyingProgress + Time.deltaTime / flyingTime);
        arrowTransform.position = Vector3.Lerp(flyingStart, flyingEnd, flyingProgress);
        cameraMove.SlowUpdate(flyingProgress);
        if (flyingProgress >= 1f && gameController.ChangeState(GameState.Dead))
        {
            Land();
        }
    }

    /* The impact: the hit target, the stuck bullet, the score and the one-shot items used up. */
    private void Land()
    {
        if (shotTarget != null)
        {
            GameObject core = shotTarget.Find("TargetCore").gameObject;
            if (HitRoundNumFlash.Instance != null)
            {
                HitRoundNumFlash.Instance.SetRoundNumFlash(core, shotScore);
            }
            GameObject stuck = (GameObject)Instantiate(arrowTransform.gameObject);
            stuck.transform.parent = shotTarget;
            Rotator rotator = stuck.GetComponentInChildren<Rotator>();
            if (rotator != null)
            {
                rotator.enabled = false;
            }
            stuckArrows.Add(stuck);
            MultiTargetMgr.Instance.DisableShootTarget(core);
            PlaySound(SoundIds.SOUND_TARGET);
        }
        else if (shotBalloon == null)
        {
            PlaySound(SoundIds.SOUND_MISS);
        }
        arrowTransform.gameObject.SetActive(false);
        if (!computerShot && shotScore > 0)
        {
            GameVar.SetRingCount(shotScore);
        }
        if (shotBalloon != null)
        {
            // the balloon scores itself
            shotBalloon.OnBulletReached();
            shotBalloon = null;
        }
        else
        {
            gameController.AddScore(shotScore);
        }
        if (GameVar.gameMode == GameMode.VsOnline)
        {
            EndVsOnlineTurn(shotScore);
        }
        if (!computerShot)
        {
            SetHasEquipNavigator(false);
            SetHasEquipStabilizer(false);
            GameVar.isNoWindState = false;
            GameVar.isZoomLargeState = false;
        }
    }

    /* A balloon level: the nearest balloon whose round the path crosses ends the flight there. */
    private void FireAtBalloons(Vector3 origin, Vector3 dir, float boardZ, float wind)
    {
        shotScore = 0;
        flyingEnd = PointAt(origin, dir, boardZ, wind);
        float nearest = float.MaxValue;
        foreach (DestroyByContract balloon in balloonPatternManager.GetComponentsInChildren<DestroyByContract>())
        {
            Transform t = balloon.transform;
            Vector3 p = PointAt(origin, dir, t.position.z, wind);
            if (Distance2D(p, t.position) < BALLOON_RADIUS * t.lossyScale.x && t.position.z < nearest)
            {
                nearest = t.position.z;
                shotBalloon = balloon;
                flyingEnd = p;
            }
        }
    }

    private Vector3 PointAt(Vector3 origin, Vector3 dir, float z, float wind)
    {
        Vector3 p = origin + dir * ((z - origin.z) / dir.z);
        p.x += wind * WIND_DRIFT * (z - origin.z);
        return p;
    }

    /* 12 for the bull's eye, 10..1 by ring, 0 off the target. */
    private int ScoreAt(Transform target, Vector3 point)
    {
        float width = RingWidth(target);
        float r = Distance2D(point, target.position);
        if (r < width * 0.2f)
        {
            return 12;
        }
        int score = 10 - (int)(r / width);
        return score > 0 ? score : 0;
    }

    private float RingWidth(Transform target)
    {
        return RING_WIDTH * target.lossyScale.x;
    }

    private static float Distance2D(Vector3 a, Vector3 b)
    {
        float dx = a.x - b.x;
        float dy = a.y - b.y;
        return Mathf.Sqrt(dx * dx + dy * dy);
    }

    private Transform CurrentTarget()
    {
        return curTargetTransform != null ? curTargetTransform : gameController.targetTransform;
    }

    private List<Transform> ShootableTargets()
    {
        List<Transform> list = new List<Transform>();
        MultiTargetMgr targets = MultiTargetMgr.Instance;
        if (targets != null)
        {
            foreach (GameObject target in targets.all_targets)
            {
                if (target.activeInHierarchy)
                {
                    list.Add(target.transform);
                }
            }
        }
        if (list.Count == 0)
        {
            list.Add(CurrentTarget());
        }
        return list;
    }

    private float GetStability()
    {
        return Var.bowStability[bowIndex]
            + Var.arrowStability[arrowIndex]
            + (hasEquipStabilizer ? 1f : 0f);
    }

    private float GetRange()
    {
        return Var.bowDistance[bowIndex] + Var.arrowDistance[arrowIndex];
    }

    private void PlaySound(SoundIds sound)
    {
        if (gameController.soundManager != null)
        {
            gameController.soundManager.PlaySound(sound);
        }
    }

    public void ChangeBowIndex(int bowIndex)
    {
        this.bowIndex = bowIndex;
        foreach (PlayerChangeEquiptment equipment in GetComponentsInChildren<PlayerChangeEquiptment>())
        {
            equipment.ChangeBow(bowIndex);
            gunInfo = equipment.bows[bowIndex].GetComponent<GunInfoMgr>();
        }
        AimInfoMgr.Instance.miaozhunXin = gunInfo.miaozhunxin;
    }

    public void ChangeArrowIndex(int arrowIndex)
    {
        this.arrowIndex = arrowIndex;
    }

    public Vector3 GetTargetAimPosition()
    {
        return CurrentTarget().position;
    }

    public Vector3 GetFlyingStartPosition()
    {
        return flyingStart;
    }

    public Vector3 GetFlyingEndPosition()
    {
        return flyingEnd;
    }

    /* The aimed point, at the target's distance. */
    public Vector3 getLastAimDirection()
    {
        return aimPoint;
    }

    public bool isArrowHitGround()
    {
        return hitGround;
    }

    public bool IsTargetCenterShoot()
    {
        return centerShoot;
    }

    public bool IsDistanceNotEnough()
    {
        return GetRange() + 1f < CurrentTarget().position.z;
    }

    public bool HasEquipNavigator()
    {
        return hasEquipNavigator;
    }

    public void SetHasEquipNavigator(bool hasEquip)
    {
        hasEquipNavigator = hasEquip;
    }

    public bool HasEquipStabilizer()
    {
        return hasEquipStabilizer;
    }

    public void SetHasEquipStabilizer(bool hasEquip)
    {
        hasEquipStabilizer = hasEquip;
    }

    public int GetBalloonCount()
    {
        return balloonCount;
    }

    public void SetBalloonCount(int count)
    {
        balloonCount = count;
    }

    /* Clears the bullets stuck in the targets. */
    public void DestroyAndDestoryArrows()
    {
        foreach (GameObject stuck in stuckArrows)
        {
            Destroy(stuck);
        }
        stuckArrows.Clear();
    }

    // The turns of an online match. The computer plays its turn through the same states as the
    // player: it raises the gun once its banner is gone, aims, and shoots at GameVar.pvpAimPos.
    // A player's turn whose countdown runs out ends without a shot. After each turn the score goes
    // into the table and the turn passes with the next round's wind; after the tenth the result
    // is set, and the score's CheckGameEnd shows the game over.
    const float TURN_TIME = Var.TIME_VS_ONLINE;            // GameController's countdown of a turn
    const float OPPONENT_THINK = 1f;        // the computer raises its gun this long after its banner
    const float OPPONENT_AIM = 1.5f;        // and shoots this long after its scope is up
    const float ROUND_PAUSE = 2.2f;         // the next round starts this long after a turn ends
    const float OPPONENT_LEAVES = 0.3f;     // the chance the computer leaves after a match

    private bool turnOver;
    private float opponentTime;

    private void UpdateVsOnlineTurn()
    {
        if (turnOver || gameController.IsGameOver())
        {
            return;
        }
        if (GameVar.isMyTurn)
        {
            spriteTimeCountingDownVs_add.fillAmount = gameController.GetTimeCountingDown() / TURN_TIME;
            if (gameController.GetTimeCountingDown() <= 0f && !gameController.IsInState(GameState.Flying)
                && !gameController.IsInState(GameState.Dead))
            {
                gameController.ChangeState(GameState.Dead);
                gameController.AddScore(0);
                EndVsOnlineTurn(0);
            }
            return;
        }
        if (gameController.panelVSTurnOnline.gameObject.activeSelf)
        {
            return;
        }
        opponentTime += Time.deltaTime;
        switch (gameController.arrowState)
        {
            case GameState.Idle:
                if (opponentTime >= OPPONENT_THINK && gameController.ChangeState(GameState.StartTouching))
                {
                    opponentTime = 0f;
                    computerShot = true;
                    GameVar.SetPvpOpponentPara(gunInfo.miaozhunxin.transform.position, CurrentTarget().position, GameVar.roundIndex + 1);
                    playerAnimation.PlayAnimation(PlayerAnimation.animation_lagong);
                    PlaySound(SoundIds.SOUND_LAGONG);
                }
                break;

            case GameState.StartTouching:
                if (opponentTime >= PlayerAnimation.TIME_LAGONG + RAISE_SETTLE && gameController.ChangeState(GameState.Touching))
                {
                    opponentTime = 0f;
                }
                break;

            case GameState.Touching:
                if (opponentTime >= OPPONENT_AIM && !gameController.IsInState(GameState.Flying))
                {
                    gameController.AddArrow(-1);
                    SetVsTarget(false, GameVar.pvpAimPos - GetTargetAimPosition());
                    playerAnimation.PlayAnimation(PlayerAnimation.animation_shoot);
                }
                break;
        }
    }

    private void EndVsOnlineTurn(int score)
    {
        turnOver = true;
        GameVar.SetTwoScoreArray(GameVar.isMyTurn, GameVar.roundIndex, Mathf.Max(0, score));
        GameVar.gameResult = GameVar.CalcuGameResult();
        ShowScoreBoardRows();
        if (GameVar.gameResult != -1)
        {
            ItemManager.is_oppo_left = Random.value < OPPONENT_LEAVES;
            return;
        }
        if (GameVar.isMyTurn)
        {
            // what the server answers a shot with: the wind of the computer's round
            GameVar.pvpNextRoundData = zenradex.CCGameData.GetRoundState();
        }
        GameVar.roundIndex++;
        GameVar.isMyTurn = !GameVar.isMyTurn;
        Invoke("NextVsOnlineRound", ROUND_PAUSE);
    }

    private void NextVsOnlineRound()
    {
        turnOver = false;
        opponentTime = 0f;
        GameVar.airSpeed = GameVar.pvpNextRoundData.WindSpeed;
        gameController.StartVsOnlineRound();
    }

    /* The score board: each player's name, the rounds played so far and the total. */
    private void ShowScoreBoardRows()
    {
        Transform board = gameController.panelScoreBoard.transform;
        for (int who = 0; who < 2; who++)
        {
            board.Find("row" + who + "/name").GetComponent<UILabel>().text = ItemManager.Instance().GetName(who);
            for (int round = 0; round < Var.SCORE_COUNT; round++)
            {
                bool played = round * 2 + who < GameVar.roundIndex + (turnOver ? 1 : 0);
                board.Find("row" + who + "/score" + round).GetComponent<UILabel>().text = played ? "" + GameVar.scoreArray[who, round] : "-";
            }
            board.Find("row" + who + "/total").GetComponent<UILabel>().text = "" + GameVar.GetTotalScore(who);
        }
    }

    /* The chat bubbles of self (0) and the opponent (1) start a match hidden, until a message comes. */
    public void CheckChat0()
    {
        chatBubble0.SetActive(false);
    }

    public void CheckChat1()
    {
        chatBubble1.SetActive(false);
    }
}
