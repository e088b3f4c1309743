/*
 * Drives the main camera through each shot. Every LateUpdate reads gameController.arrowState and
 * moves this transform, fakeCamera and the gun, then copies the resulting pose onto blurCamera.
 * Between shots the camera blends between initPosition and lastCameraPosition. StartTouching eases
 * it onto the gun toward the aim point, and Touching zooms the field of view. During flight a
 * caller first runs InitSlowEffect to lay out camera keyframes, then calls SlowUpdate with a
 * progress value to place the camera and set Time.timeScale. CameraMoveBack then eases the last
 * flight pose back to initPosition and switches the game to Idle.
 */
using UnityEngine;

public class CameraMove : MonoBehaviour {
	public GameController gameController;
	
	public Transform arrowTransform;
	public Transform arrowTailTransform;
	public Transform targetTransform;
	public PlayerAiming playerAiming;
	
	/// <summary>
	/// Awake uses this as the first value of lastCameraPosition, so Prepare and Idle blend toward
	/// it until a StartTouching frame overwrites it.
	/// </summary>
	Vector3 preparePosition = new Vector3(1.313143f, 1.624085f, -2.529075f);
	Vector3 prepareRotation = new Vector3(6.61132f, 343.6844f, 0);
	
	/// <summary>
	/// Resting camera position: one end of every Prepare and Idle blend, and the destination of
	/// CameraMoveBack.
	/// </summary>
	Vector3 initPosition = new Vector3(0.08491878f, 1.662328f, 0.1f);
	
	Vector3 thirdPerspectivePosition = new Vector3(1.023624f, 1.769629f, -0.4555347f);
	Vector3 thirdPerspectiveRotation = new Vector3(1.408866f, 338.5914f, 0);
	Vector3 cameraDeadIdlePos = new Vector3();
	public Camera blurCamera;
	private MotionBlur blurMotion;
	/// <summary>
	/// Peak blurAmount. Effects 1 and 2 ramp up to it in InitSlowEffect; other effects start at it.
	/// </summary>
	private float blurMaxAmount = 0.75f;
	private Rotator arrowRotator;
	
	private Vector3 initZoomPosition;
	
	public ShakeEffect shakeEffect;
	
	Quaternion initAimQuaternion;
	Quaternion lastCameraQuaternion;
	Vector3 lastCameraPosition;
	Vector3 initAimPosition;
	
	/// <summary>
	/// Keyframe phase for SlowUpdate. InitSlowEffect resets it to 0; in case 1, effect 2 pins the
	/// camera to the last keyframe and the other effects leave it in place.
	/// </summary>
	int stateSlow = 0;
	
	/// <summary>
	/// Selects the flight shot. Effects 0 and 3 slide from a side view near the flight midpoint,
	/// and effect 4 rides behind the arrow tail. Other values take InitSlowEffect's keyframe path
	/// from showCameraPos.
	/// </summary>
	public int flyingEffect = 0;
	
	Interpolator blurMotionInterpolator;
	Interpolator cameraInterpolator;
	
	/// <summary>
	/// Set once CameraMoveBack has restarted its interpolator. Touching, Flying and Dead clear it,
	/// so the next CameraMoveBack restarts the ease.
	/// </summary>
	bool isCameraMoveBack = false;
	Interpolator cameraMoveBackInterpolator;
	/// <summary>
	/// The return interpolator's length argument is the reciprocal of this speed: 2 for the default
	/// 0.5.
	/// </summary>
	public float cameraMoveBackSpeed = 0.5f;
	
	void Awake() {
		initAimQuaternion = Quaternion.LookRotation(new Vector3(0, 0, 1));
		// initPosition pushed 0.1 forward on z, giving (0.0849, 1.6623, 0.2). Together with
		// initAimQuaternion it sets the camera's pose before the first blend.
		initAimPosition = new Vector3(initPosition.x, initPosition.y, initPosition.z + 0.1f);
		
		blurMotion = GetComponent<MotionBlur>();
		// Blur starts off. SlowUpdate enables it per device, and the non-flight states turn it off
		// again.
		blurMotion.enabled = false;
		
		arrowRotator = arrowTailTransform.GetComponent<Rotator>();
		
		// Both interpolators must exist before OnEnable runs, which Unity does after Awake,
		// because OnEnable re-initialises cameraInterpolator.
		cameraInterpolator = Interpolator.CREATE(Interpolator.EaseType.Linear, 0, 1, PlayerAnimation.TIME_LAGONG);
		cameraMoveBackInterpolator = Interpolator.CREATE(Interpolator.EaseType.Linear, 0, 1, 1 / cameraMoveBackSpeed);
		mCamera.transform.position = initAimPosition;
		mCamera.transform.rotation = initAimQuaternion;
		
		lastCameraPosition = preparePosition;
	}

	void Start () {
		// Captures the gun's starting euler angles once. Idle restores them, and StartTouching
		// blends from them toward gunEuler.
		setInitRotation( PlayerAiming.Instance().getGunInfoMgr().totalGun.transform.eulerAngles );
	}
	public void setInitRotation(Vector3 eulerAngles ){
		gunIniteulerAngles = eulerAngles;
	}
	
	#region flying
	public Camera mCamera;
	public Transform cameraParent;
	
	Vector3 gunIniteulerAngles;
	
	float flyingEffect0Ratio;
	Vector3[] cameraPos;
	Quaternion[] cameraQuaternions;
	float[] keyPoints;
	float[] keyDurations;
	float lagongtime;
	float jingtoutime;
	public Transform showCameraPos;
	public Vector3 cameraPosEffect;
	Quaternion preRawRotation;
	Quaternion rawRotation;

	public float flyingViewPosX = 0.7f;
	public float flyingViewPosY = 1.25f;
	public float flyingViewPosZOffset = 1.9f;
	
	float speed;
	public Transform fakeCamera;
	
	/// <summary>
	/// 初始化路径和方向信息
	/// </summary>
	/// <param name='flyingEffect'>
	/// Flying effect.
	/// </param>
	/// <param name='flyingTime'>
	/// Flying time.
	/// </param>
	public void InitSlowEffect (int flyingEffect, float flyingTime) {
		// Must run before SlowUpdate for each shot. It fills cameraPos, and for effects other than
		// 0 and 3 it also fills cameraQuaternions and keyPoints, which UpdateCamera reads.
		this.flyingEffect = flyingEffect;
		
		// 启用动态模糊
		if(!GlobalDefine.IsSmallPhone())
		{
			// Effects 1 and 2 ramp blur from 0 to blurMaxAmount with flyingTime * 0.05 as the
			// length, e.g. 0.1 for a flyingTime of 2; LateUpdate steps the ramp. Small phones skip
			// this block entirely.
			if (flyingEffect == 1 || flyingEffect == 2) {
				blurMotion.blurAmount = 0;
				blurMotionInterpolator = Interpolator.CREATE(Interpolator.EaseType.Linear, 0, blurMaxAmount, flyingTime * 0.05f);
			} else {
				blurMotion.blurAmount = blurMaxAmount;
			}
		}
		
		if (flyingEffect == 0) {
			Vector3 flyingStartPosition = playerAiming.GetFlyingStartPosition();
			Vector3 flyingEndPosition = playerAiming.GetFlyingEndPosition() ;
			Vector3 flyingMiddlePosition = Vector3.Lerp(flyingStartPosition, flyingEndPosition, 0.5f);
			// Side-view anchor: the midpoint of the flight line moved 0.41 back on z. cameraPos[0]
			// sits offset from it, and cameraPos[1] sits 1.8 behind the end point.
			flyingMiddlePosition.z -= 0.41f;
			
			
			Debug.Log("flying Effect 0: " + flyingMiddlePosition);
			cameraPos = new Vector3[2] {
				new Vector3(flyingMiddlePosition.x + 0.28f, flyingMiddlePosition.y + 0.3f, flyingMiddlePosition.z + 2f),
				new Vector3(flyingEndPosition.x - 0.02f, flyingEndPosition.y + 0.03f, flyingEndPosition.z - 1.8f)

			};
		} else if (flyingEffect == 3) {
			Vector3 flyingStartPosition = playerAiming.GetFlyingStartPosition();
			Vector3 flyingEndPosition = playerAiming.GetFlyingEndPosition() ;
			Vector3 flyingMiddlePosition = Vector3.Lerp(flyingStartPosition, flyingEndPosition, 0.5f);
			flyingMiddlePosition.z -= 0.41f;
			
			// Same anchor as effect 0, but the slide ends 2 units before the target on z instead
			// of near the flight end.
			cameraPos = new Vector3[2] {
				new Vector3(flyingMiddlePosition.x + 0.22f, flyingMiddlePosition.y + 0.1f, flyingMiddlePosition.z + 2.0f),
				new Vector3(targetTransform.position.x - 0.02f, targetTransform.position.y, targetTransform.position.z - 2f)
			};
		} else if (flyingEffect == 4) {
			Vector3 flyingStartPosition = playerAiming.GetFlyingStartPosition();
			Vector3 flyingEndPosition = playerAiming.GetFlyingEndPosition() ;
			
			// Keeps the end's x and z at height 0.5, so the last keyframe looks level at that
			// height.
			Vector3 aimEnd = new Vector3(flyingEndPosition.x, 0.5f, flyingEndPosition.z);
			
			// A point 2% along the flight line, used as the first look target. For example, start
			// z 0 and end z 50 gives z 1.
			Vector3 aimPosition = Vector3.Lerp(flyingStartPosition, flyingEndPosition, 0.02f);
			
			cameraPos = new Vector3[2];
			cameraQuaternions = new Quaternion[2];
			cameraPos[0] = new Vector3(aimPosition.x, aimPosition.y + 0.5f, aimPosition.z - 2.2f);
			cameraPos[1] = new Vector3(flyingEndPosition.x + 0.04f, 0.5f, flyingEndPosition.z - 1.8f);
			
			cameraQuaternions[0] = Quaternion.LookRotation(aimPosition - cameraPos[0]);
			cameraQuaternions[1] = Quaternion.LookRotation(aimEnd - cameraPos[1]);
			
			keyPoints = new float[2] {0, 1};
		} else {
			Vector3 flyingStartPosition = playerAiming.GetFlyingStartPosition();
			Vector3 flyingEndPosition = playerAiming.GetFlyingEndPosition() ;

			{
				// Replaces the flight start with showCameraPos and moves the camera there at once.
				flyingStartPosition = showCameraPos.position;
				transform.position = flyingStartPosition;
			}
			Vector3 aimPosition = Vector3.Lerp(flyingStartPosition, flyingEndPosition, 0.02f);
			
			cameraPos = new Vector3[2];
			cameraQuaternions = new Quaternion[2];
			// The x jitter Random.value * 0.14 - 0.07 lies in [-0.07, 0.07], so each shot's
			// opening frame differs slightly.
			cameraPos[0] = new Vector3(aimPosition.x + Random.value * 0.14f - 0.07f, aimPosition.y + 0.2f, aimPosition.z - 1.1f);
			
			// If the arrow has not hit the ground, the end keyframe gets small random jitter. On a
			// ground hit it sits 0.5 above the end point.
			if(playerAiming.isArrowHitGround() == false){
				cameraPos[1] = new Vector3(flyingEndPosition.x + Random.value * 0.08f - 0.04f, flyingEndPosition.y  + Random.value * 0.02f + 0.01f , flyingEndPosition.z - 1.6f);
			}else{
				cameraPos[1] = new Vector3(flyingEndPosition.x + 0.04f, flyingEndPosition.y + 0.5f, flyingEndPosition.z - 1.6f);
			}

			cameraQuaternions[0] = Quaternion.LookRotation(aimPosition - cameraPos[0]);
			cameraQuaternions[1] = Quaternion.LookRotation(flyingEndPosition - cameraPos[1]);
			
			keyPoints = new float[2] {0, 1};

			
		}
		
		stateSlow = 0;
	}
	#endregion
	
	
	private Vector3 testCameraPos=Vector3.zero;
	/// <summary>
	/// Aims fakeCamera at miaozhunXin and keeps its rotation as rawRotation, the target that
	/// StartTouching blends toward. It is refreshed every StartTouching frame, so the target
	/// follows a moving aim point.
	/// </summary>
	void initRawInfo(){
		fakeCamera.LookAt(AimInfoMgr.Instance.miaozhunXin.transform);
		rawRotation =fakeCamera.rotation;
	}		
	
	void RotateCamera(Transform target,float speed){	
		Debug.Log("baseRotation == "+transform.rotation); 
	}
	
	//调整枪位置
	private void LateUpdate() {
		// While paused nothing moves, including blurCamera and the blur ramp.
		if(!gameController.paused)
		{
			switch (gameController.arrowState) {
			case GameState.Prepare:
				if (GameVar.gameMode != GameMode.VsOnline || GameVar.isMyTurn) {
					Camera.main.fieldOfView=60;
					// Steps cameraInterpolator with a negative delta. Its Get() is the blend
					// factor: 0 gives initPosition and 1 gives lastCameraPosition.
					cameraInterpolator.Update(-Time.deltaTime);
					
					transform.position = Vector3.Lerp(initPosition, lastCameraPosition, cameraInterpolator.Get());
					transform.rotation = initAimQuaternion;
					
					blurMotion.enabled = false;
					
				} else {
					Camera.main.fieldOfView=60;
					cameraInterpolator.Update(-Time.deltaTime);
					
					transform.position = Vector3.Lerp(initPosition, lastCameraPosition, cameraInterpolator.Get());
					transform.rotation = initAimQuaternion;
					
					blurMotion.enabled = false;
				}
				break;
				
			case GameState.Idle:
				// Undoes the StartTouching gun tilt by restoring the angles captured in Start.
				PlayerAiming.Instance().getGunInfoMgr().totalGun.transform.eulerAngles = gunIniteulerAngles;
				
				// Returns fakeCamera from the gun to cameraParent.
				fakeCamera.parent = cameraParent;
				fakeCamera.parent = cameraParent;
				
				if (GameVar.gameMode != GameMode.VsOnline || GameVar.isMyTurn) {
					
					Camera.main.fieldOfView = 60;
					
					cameraInterpolator.Update(-Time.deltaTime);
					
					transform.position = Vector3.Lerp(initPosition, lastCameraPosition, cameraInterpolator.Get());
					transform.rotation = initAimQuaternion;
					
					fakeCamera.position = Vector3.Lerp(initPosition, lastCameraPosition, cameraInterpolator.Get());
					fakeCamera.rotation = initAimQuaternion;
					
					blurMotion.enabled = false;
					// Resetting jingtoutime and testCameraPos makes the next StartTouching blend
					// start from 0 and capture a fresh start pose.
					jingtoutime=0;
					testCameraPos=Vector3.zero;
				} else {
					
					Camera.main.fieldOfView=60;
					cameraInterpolator.Update(-Time.deltaTime);
					
					transform.position = Vector3.Lerp(initPosition, lastCameraPosition, cameraInterpolator.Get());
					transform.rotation = initAimQuaternion;
					
					fakeCamera.position = Vector3.Lerp(initPosition, lastCameraPosition, cameraInterpolator.Get());
					fakeCamera.rotation = initAimQuaternion;
					
					fakeCamera.position = Vector3.Lerp(initPosition, lastCameraPosition, cameraInterpolator.Get());
					fakeCamera.rotation = initAimQuaternion;
					
					blurMotion.enabled = false;
					
					jingtoutime=0;
					testCameraPos=Vector3.zero;
				}
				break;
			case GameState.StartTouching:

				// 进入第三视角
				transform.parent = PlayerAiming.Instance().getGunInfoMgr().animalGun.transform;
				
				// Both cameras become children of the gun, so once the blend finishes they follow
				// its motion.
				fakeCamera.parent = PlayerAiming.Instance().getGunInfoMgr().animalGun.transform;
				
				Vector3 aimPos=AimInfoMgr.Instance.miaozhunXin.transform.position;
				Vector3 offsetPos=PlayerAiming.Instance().getGunInfoMgr().gunCameraPosAdjust;
				
				if(GameVar.gameMode!=GameMode.VsOnline || GameVar.isMyTurn)			
				{
					Camera.main.fieldOfView=60;
					
					initRawInfo();
					// A zero testCameraPos means no start pose has been taken yet. The first frame
					// stores the start position and rotation, and later frames blend from that
					// fixed start.
					if(testCameraPos==Vector3.zero)
					{
						
						preRawRotation =transform.rotation;
						testCameraPos = transform.position;
					}
					
					Vector3 startPos=testCameraPos; 
					Vector3 finalPos=new Vector3(aimPos.x+offsetPos.x,aimPos.y+offsetPos.y,aimPos.z+offsetPos.z);

					// Grows by deltaTime / TIME_LAGONG. For example, with TIME_LAGONG 0.5 at 60
					// fps, each frame adds 0.033, giving 0.5 after 15 frames. Lerp clamps past 1,
					// holding finalPos and rawRotation.
					jingtoutime+=1/PlayerAnimation.TIME_LAGONG*Time.deltaTime;
					transform.rotation =Quaternion.Lerp(preRawRotation,rawRotation,jingtoutime);
					transform.position=Vector3.Lerp(startPos,finalPos,jingtoutime);
					fakeCamera.position=Vector3.Lerp(startPos,finalPos,jingtoutime);
					

					
					PlayerAiming.Instance().getGunInfoMgr().totalGun.transform.eulerAngles = Vector3.Lerp(gunIniteulerAngles,PlayerAiming.Instance().getGunInfoMgr().gunEuler,jingtoutime);
					
					// Kept so later Prepare and Idle blends start from the gun pose.
					lastCameraPosition = transform.position;
					
					blurMotion.enabled = false;
					
					// Refreshed on every StartTouching frame, so Touching measures time since the
					// last one.
					lagongtime = Time.time;
				} else {
					Camera.main.fieldOfView = 60;
					
					initRawInfo();
					if(testCameraPos==Vector3.zero)
					{
						preRawRotation =transform.rotation;
						testCameraPos = transform.position;
					}
					Vector3 startPos=testCameraPos; 
					Vector3 finalPos=new Vector3(aimPos.x+offsetPos.x,aimPos.y+offsetPos.y,aimPos.z+offsetPos.z);
					
					jingtoutime+=1/PlayerAnimation.TIME_LAGONG*Time.deltaTime;
					transform.rotation =Quaternion.Lerp(preRawRotation,rawRotation,jingtoutime);
					transform.position=Vector3.Lerp(startPos,finalPos,jingtoutime);
					fakeCamera.position=Vector3.Lerp(startPos,finalPos,jingtoutime);
					
					

					
					PlayerAiming.Instance().getGunInfoMgr().totalGun.transform.eulerAngles = Vector3.Lerp(gunIniteulerAngles,PlayerAiming.Instance().getGunInfoMgr().gunEuler,jingtoutime);
					
					lastCameraPosition = transform.position;
					
					blurMotion.enabled = false;
					
					lagongtime = Time.time;
				}
				break;
			case GameState.Touching:
								
				// Cleared so that a StartTouching after Touching restarts its blend from 0.
				jingtoutime=0;
				
				// 进入缩放状态
				if (GameVar.gameMode != GameMode.VsOnline || GameVar.isMyTurn) {
					
					// gameSpeedCurve2 maps seconds since lagongtime to a zoom fraction. For
					// example, a table fov of 40 in large-zoom state loses (int)(40 * 0.2) = 8 and
					// becomes 32; t 0.5 then gives a field of view of 46.
					float t = gameSpeedCurve2.Evaluate(Time.time - lagongtime);
					int fov = Var.miaoZhunJingFOV[GameVar.GetMiaoZhunJingEquip()];
					if(GameVar.isZoomLargeState){
						 fov -= (int)(fov * 0.2f);
					}
					
					Camera.main.fieldOfView = Mathf.Lerp (60, fov, t);
					// Once the zoom is nearly complete, shows the countdown add-on sprite, using
					// the Vs variant in online play.
					if(t>0.99f){
						if(GameVar.gameMode!=GameMode.VsOnline){
							PlayerAiming.Instance().spriteTimeCountingDown_add.gameObject.SetActive(true);
						}else{
							PlayerAiming.Instance().spriteTimeCountingDownVs_add.gameObject.SetActive(true);
						}
					}
					
					isCameraMoveBack = false;
				} else {
					
					
					// On the opponent's turn the zoom target is fixed at 30.
					float t = gameSpeedCurve2.Evaluate(Time.time - lagongtime);
					Camera.main.fieldOfView = Mathf.Lerp (60, 30, t);
				
					isCameraMoveBack = false;
				}
				break;
				
			case GameState.Flying:
				// 进入飞行状态
				transform.parent = cameraParent;
				// The camera leaves the gun for cameraParent; SlowUpdate places it during flight.
				isCameraMoveBack = false;
				break;
				
			case GameState.Dead:
				// 进入死亡状态
				Time.timeScale = 1;
				
				// Fades blur by 0.1 per frame. Starting from 0.75, it drops below 0 on the eighth
				// frame, then clamps to 0 and disables.
				if (blurMotion.enabled) {
					blurMotion.blurAmount -= 0.1f;
					
					if (blurMotion.blurAmount < 0) {
						blurMotion.blurAmount = 0;
						blurMotion.enabled = false;
					}
				}
				
				isCameraMoveBack = false;
				break;
				
			case GameState.CameraMoveBack:
				// Restores normal speed after SlowUpdate's slow motion.
				Time.timeScale = 1;
				
				// Restarts the return ease once per entry into the state.
				if (!isCameraMoveBack) {
					
					cameraMoveBackInterpolator.Init(0, 1, 1 / cameraMoveBackSpeed);
					isCameraMoveBack = true;
				}
				
				cameraMoveBackInterpolator.Update(Time.deltaTime);
				
				// Lerps from the pose already moved last frame, so each frame covers the factor's
				// share of the remaining gap. For example, a factor of 0.25 with 1 unit left moves
				// 0.25.
				lastCameraPosition = Vector3.Lerp(lastCameraPosition, initPosition, cameraMoveBackInterpolator.Get());
				lastCameraQuaternion = Quaternion.Lerp (lastCameraQuaternion, initAimQuaternion, cameraMoveBackInterpolator.Get());
				
				transform.position = lastCameraPosition;
				transform.rotation = lastCameraQuaternion;
				// Within 0.1 of initPosition the game returns to Idle and resets air speed; the
				// camera is not snapped exactly onto initPosition.
				if (Vector3.Distance(lastCameraPosition, initPosition) < 0.1f) {
					gameController.ChangeState(GameState.Idle);
					gameController.ResetAirSpeed();
				}
				break;
			}
			
			// Runs after the switch, so blurCamera copies this frame's final pose.
			blurCamera.transform.position = transform.position;
			blurCamera.transform.rotation = transform.rotation;
			
			// Steps the ramp set up in InitSlowEffect. The interpolator is dropped once complete,
			// so blurAmount stops being overwritten.
			if (blurMotionInterpolator != null) {
				blurMotionInterpolator.Update();
				blurMotion.blurAmount = blurMotionInterpolator.Get();
				
				if (blurMotionInterpolator.IsCompleted()) {
					blurMotionInterpolator = null;
				}
			}
		}
	}
	
	private void OnEnable() {
		// Resets the between-shot blend each time the component is enabled.
		cameraInterpolator.Init(0, 1, PlayerAnimation.TIME_LAGONG);
		
	}
	
	public AnimationCurve gameSpeedCurve0;
	public AnimationCurve gameSpeedCurve1;
	public AnimationCurve gameSpeedCurve2;
	
	public void SlowUpdate (float value) {
		// Called per flight frame after InitSlowEffect with a progress value. It sets the pose and
		// Time.timeScale for the chosen effect, then records the pose for CameraMoveBack.
		Camera.main.fieldOfView = 60;
		
		// Blur is on only when the device is not small, counts as good, and reports at least
		// Var.DISABLE_MEMORY of memory.
		if (GlobalDefine.IsSmallPhone() || !GlobalDefine.IsGoodPhone() || Platform.GetMemoryInfo()<Var.DISABLE_MEMORY) {
			blurMotion.enabled = false;
		} else {
			blurMotion.enabled = true;
		}
		
		if (flyingEffect == 0) {
			
			arrowRotator.enabled = true;
			arrowRotator.speed = 5000;
			
			switch (stateSlow) {
			case 0:
				
				// Hold phase: while value is at most 0.9 and either the camera's z is within half
				// the target's z or the arrow is less than 1.4 ahead of the camera, the camera
				// stays at cameraPos[0]. flyingEffect0Ratio records the last held value.
				if (value <= 0.9f && (transform.position.z <= targetTransform.position.z / 2 || transform.position.z + 1.4f > arrowTransform.position.z)) {
					transform.position = cameraPos[0];
					transform.LookAt(playerAiming.getLastAimDirection());
					
					// Slow motion follows the camera-to-arrow z gap. For example, a gap of 2 after
					// the 0.22 offset gives t 0.5 into gameSpeedCurve0.
					float t = Mathf.Abs(transform.position.z - 0.22f - arrowTransform.position.z) / 4;
					Time.timeScale = gameSpeedCurve0.Evaluate(t);
					
					flyingEffect0Ratio = value;
					
					cameraPosEffect =transform.position;
					
				} else {
					
					// The ratio from MathUtil.ClampScale, against flyingEffect0Ratio..1 and 0..1,
					// drives the slide from cameraPos[0] to cameraPos[1], starting where the hold
					// ended.
					float ratio = MathUtil.ClampScale(value, flyingEffect0Ratio, 1, 0, 1);
					transform.position = Vector3.Lerp(cameraPos[0], cameraPos[1], ratio);
					transform.LookAt(playerAiming.getLastAimDirection());
					
					// Slow motion now tracks the arrow's distance to a point 0.4 past the target
					// on z.
					float t = Mathf.Abs(targetTransform.position.z + 0.4f - arrowTransform.position.z) / 4;
					Time.timeScale = gameSpeedCurve0.Evaluate(t);
				}
				break;
				
			case 1:
				break;
			}
			
		} else if (flyingEffect == 2) {
			
			arrowRotator.enabled = true;
			arrowRotator.speed = 5000;
			
			switch (stateSlow) {
			case 0:
				
				// Squaring delays the speed-up: value 0.5 becomes 0.25 and gives timeScale 0.4,
				// while value 1 gives 1.15.
				value *= value;
				Time.timeScale = 0.15f + value;
				
				transform.LookAt(playerAiming.arrowTransform);
				
				// The squared value also picks the keyframe pose, so the camera lingers near
				// cameraPos[0].
				UpdateCamera(value);
				
				break;
				
			case 1:
				UpdateCamera(1);
				
				break;
			}
		} else if(flyingEffect == 3){
			
			Time.timeScale = 0.25f;
			
			arrowRotator.enabled = true;
			arrowRotator.speed = 5000;
			
			switch (stateSlow) {
			case 0:
				
				if (value <= 0.9f && (transform.position.z <= targetTransform.position.z / 2 || transform.position.z + 1.4f > arrowTransform.position.z)) {
					flyingEffect0Ratio = value;
					transform.position = cameraPos[0];
					transform.LookAt(playerAiming.getLastAimDirection());
					
				} else {
					
					float ratio = MathUtil.ClampScale(value, flyingEffect0Ratio, 1, 0, 1);
					transform.position = Vector3.Lerp(cameraPos[0], cameraPos[1], ratio);
					// Rotation moves 20% of the way toward the aim direction per call instead of
					// snapping.
					transform.rotation = Quaternion.Lerp(transform.rotation, Quaternion.LookRotation(playerAiming.getLastAimDirection() - transform.position), 0.2f);
				}
				
				break;
				
			case 1 :
				break;
			}
		} else if (flyingEffect == 4) {
			
			arrowRotator.enabled = true;
			arrowRotator.speed = 5000;
			
			Time.timeScale = 0.4f;
			
			// Rides 0.1 above and 0.5 behind the arrow tail on z, matching the arrow's rotation.
			transform.position = new Vector3(arrowTailTransform.position.x, arrowTailTransform.position.y + 0.1f, arrowTailTransform.position.z - 0.5f);
			transform.rotation = arrowTransform.rotation;
		}
		
		// Saved on every call so CameraMoveBack starts from the last flight pose.
		lastCameraPosition = transform.position;
		lastCameraQuaternion = transform.rotation;
	}
	
	void UpdateCamera(float ratio) {
		// Uses the first key i with ratio at or below keyPoints[i] and blends within segment
		// i-1..i. A ratio above the last key matches no segment and leaves the pose unchanged.
		for (int i = 1; i < keyPoints.Length; i++) {
			if (ratio <= keyPoints[i]) {
				float r = MathUtil.ClampScale(ratio, keyPoints[i - 1], keyPoints[i], 0, 1);
				transform.position = Vector3.Lerp(cameraPos[i - 1], cameraPos[i], r);
				transform.rotation = Quaternion.Lerp(cameraQuaternions[i - 1], cameraQuaternions[i], r);
				return;
			}
		}
	}
}
