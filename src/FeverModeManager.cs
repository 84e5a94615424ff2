/*
 * Drives the player's fever lifecycle: entry, a phase where each counted hit costs one of
 * feverMaxBlood points, and one of two exits. StartFever checks the entry conditions, saves and
 * zeroes the player's vertical motion, and launches timed coroutines for UI, music, fog and the
 * entry camera; ActualStartFever then switches the player and road to fever and finally sets
 * isFever. While fever runs, Update can hide HideGameobject objects between camera and player, and
 * it watches two flags to begin an exit once the player is grounded. EndFever leads to
 * EndFeverInDestination when hits remain, while running out of hits in ReduceEnergyPerAttacted
 * goes through EndFeverInHalfWay and TweenFogCompelet; both paths end in ActualEndFever and
 * SetToGround, which restore road, motion, music and UI. The static isCanNextFever and
 * JinRuFeverTimes and the single fogTweener are shared across these steps.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;
using System.Collections.Generic;

public class FeverModeManager : MonoBehaviour
{
	public float reduceEnergyPerSecond;

	public float reduceEnergyPerAttacted;

	/// <summary>
	/// Index 0 to 4 of the fever music track; DelayPlayBGM chooses it and SetToGround uses the same
	/// value to stop that track.
	/// </summary>
	private int feverBGMnumber;

	private Player playerScript;

	/// <summary>
	/// Ground level saved in ActualStartFever before it is raised to ferverEndHeight; SetToGround
	/// restores it when the player does not come back at a revive point.
	/// </summary>
	private float currentGroundLevelBackup;

	/// <summary>
	/// Vertical velocity and gravity (with the next field) captured by StartFever just before both
	/// are zeroed; SetToGround reapplies them on its non-revive branch.
	/// </summary>
	private float enterFeverGravity;

	private float enterFeverYVelocity;

	/// <summary>
	/// Hits left in the current fever. StartFever fills it from feverMaxBlood and
	/// ReduceEnergyPerAttacted lowers it; a value of 0 at exit selects the half-way particle in
	/// SetToGround.
	/// </summary>
	private int feverBlood;

	/// <summary>
	/// Set by EndFever. While fever is active, Update waits for this plus a grounded player before
	/// ending at the destination; ActualStartFever clears it for the next fever.
	/// </summary>
	private bool fallToGround;

	private float dt;

	/// <summary>
	/// True from StartFever until ActualStartFever has finished its fog wait; a StartFever call in
	/// that window returns early.
	/// </summary>
	private bool isTweenFog;

	/// <summary>
	/// Set by TweenFogCompelet after a half-way end; Update clears it and starts the half-way exit
	/// once the player stands idle on the ground.
	/// </summary>
	public bool endFeverDuring;

	/// <summary>
	/// Road speed saved by TweenComeEndSpeed and restored by TweenComeOutSpeed; it stays 0 until
	/// TweenComeEndSpeed has run.
	/// </summary>
	private float cameraAnimationOriginSpeed;

	public float tweenBackGroundColorTime = 2;

	/// <summary>
	/// Ground level used during fever: ActualStartFever sets it, and PlayEnterCamreaAnimationFever
	/// places y at it.
	/// </summary>
	private float ferverEndHeight = 1;

	/// <summary>
	/// Revive point found by GetCanBornAtRebirthPoint and consumed, then cleared, by
	/// SetPlayerPositionToRelivePoint.
	/// </summary>
	private GameObject reliveGameObj;

	public int feverMaxBlood = 5;

	/// <summary>
	/// Fog end distance driven by the DOTween tweens. StartFever's EnterFog call sets it to 300
	/// before ActualStartFever's tween reads it.
	/// </summary>
	public float fogDistance = -30000;

	/// <summary>
	/// Length of the half-way exit's fog and UI fade; TweenFogCompelet waits the same span before
	/// arming endFeverDuring.
	/// </summary>
	public float exitFogComeTime = 1;


	//enter
	private float enterFogComeTime = 2.99f;

	/// <summary>
	/// Extra wait in ActualStartFever after the fog wait and before the skybox switch.
	/// </summary>
	private float playerEntercamreaAnimation = 0.01f;

	public float showUiTime = 2;

	//out
	private float eixtFeverAnimationTimeHalf = 4.4f;

	/// <summary>
	/// Timings handed to ActualEndFever. The Half values (4.4 plus 0.4 at the call, 2, 2.1) are
	/// used by the half-way exit in Update; the others (5.3, 3.8, 4.5) by EndFeverInDestination.
	/// </summary>
	private float eixtFeverAnimationTime = 5.3f;

	private float eixtInFloorTime = 3.8f;

	private float eixtHalfInFloorTime = 2f;

	//fertTween
	public float feverTweenFogTo208DelayTime = 1.5f;

	/// <summary>
	/// ActualStartFever waits feverTweenFogTo208DelayTime, runs EnterReverseFogTo208 for this
	/// duration, then EnterFog80 for the next one. With the defaults 1.5, 0.5 and 1, the fog
	/// reaches 250 three seconds after isFever turns on.
	/// </summary>
	public float feverTweenFogTo208DuringTime = 0.5f;

	public float feverTweenFogTo80DuringTime = 1f;

	/// <summary>
	/// Duration of the camera pose tweens at the end of EndEnterAnimation;
	/// PlayEnterCamreaAnimationFever adds it to its own second wait.
	/// </summary>
	private float feverFixCameraPostionTime = 0.2f;

	private float eixtFeverHalfWaitforTweenFog = 2.1f;

	private float eixtFeverWaitforTweenFog = 4.5f;

	//slope
	//Camera
	public float camerBackWard = 5;
	/// <summary>
	/// Camera offsets and durations for the slope camera tweens: PlayerComeEndCameraAnimation uses
	/// the plain set, and the InNormal methods use the _normal set.
	/// </summary>
	public float cameraHeigthOffset = -3;
	public float yawOfsset = -10;
	public float enterSlopeUpAnimationDuring = 0.6f;
	public float outSlopeUpAnimationDuring = 0.6f;

	public float yawOfsset_normal = -10;
	public float cameraHeigthOffset_normal = -3;
	public float camerBackWard_normal = 5;
	public float eulerAnglesX_normal = -10;
	public float enterSlopeUpAnimationDuring_normal = 0.6f;
	public float outSlopeUpAnimationDuring_normal = 0.6f;
	/// <summary>
	/// Amount TweenComeEndSpeed adds to the road speed.
	/// </summary>
	private float speedUpNum = 10;
	public float eulerAnglesX = -10;

	//Time

	private float showFeverEndUiDelayTime = 2;
	/// <summary>
	/// ShowFeverEndUi waits showFeverEndUiDelayTime, then DelayShowFeverSettleMentUI waits this, so
	/// with the defaults the settlement UI appears 5 s after ActualEndFever starts.
	/// </summary>
	private float delayShowFeverSettleMentUITime = 3;


	//enter exit time
	public static float enterFogTweenTime = 0.5f;
	/// <summary>
	/// These statics are shared by every instance. exitFogTweenTime sets the exit's reverse fog and
	/// UI fade, and enterFogTweenTime feeds the first delay in PlayEnterCamreaAnimationFever.
	/// </summary>
	public static float exitFogTweenTime = 2;
	/// <summary>
	/// Cleared by StartFever and set back to true in this class only at the very end of
	/// ActualEndFever, so a new fever cannot begin until the previous exit has finished.
	/// </summary>
	public static bool isCanNextFever = true;
	/// <summary>
	/// True from StartFever until EndEnterAnimation's final camera tweens have run.
	/// </summary>
	public static bool isFeverEntryAniMation = false;

	/// <summary>
	/// Debounce flag for ReduceEnergyPerAttacted, cleared 0.1 s later by SetIsAttacked.
	/// </summary>
	private bool isAttacking;

	public FeverTimeScaleManager feverTimeScaleManager;

	public FeverStorageInput feverStorageInput;

        /// <summary>
        /// Resolved through the service factory on every access rather than cached; the same holds
        /// for mAudioService below.
        /// </summary>
        private RenWuJianTingManager mRenWuJianTingManager{
            get{
                return JinxServiceFactory.SharedJinxServiceFactory().GetCurRenWuJianTingManager();
            }
        }
        private AudioService mAudioService {
      get {
        return JinxServiceFactory.SharedJinxServiceFactory().GetAudioService();
      }
    }
	/// <summary>
	/// Nothing in this class assigns this, so HideGamaObjectEffect waits with its default of 0.
	/// </summary>
	private float hideGroundGameobjectDelatTime;
        /// <summary>
        /// Enables the camera-to-player occlusion raycast in Update; the raycast also requires the
        /// player to be in fever.
        /// </summary>
        public bool startRay = false;

        private Ray camereRay;
        /// <summary>
        /// rollHits holds this frame's ray hits and lastRollHits the previous frame's, so
        /// GetGameobjectNeedShow can compare the two; hideGameList is reused scratch space.
        /// </summary>
        private RaycastHit[] rollHits;
		private List<RaycastHit> lastRollHits;
        private HideGameobject[] hideGameList;

        /// <summary>
        /// Public state flags: isPlayInCameraAnimation covers the entry camera clip,
        /// isInoutCmeraAnimation the exit camera work, and isInFever the span from StartFever to
        /// either exit.
        /// </summary>
        public bool isPlayInCameraAnimation;
        public bool isInoutCmeraAnimation;
        public bool isInFever;


	/// <summary>
	/// Registers for the start, hit and end notifications and fetches the sibling fever components.
	/// JinRuFeverTimes is static, so resetting it here restarts the fever count whenever a manager
	/// wakes.
	/// </summary>
	void Awake()
	{
            NotificationCenter.DefaultCenter.AddObserver (this, JinXNotificationConstant.STARTEFEVER);
            NotificationCenter.DefaultCenter.AddObserver (this, JinXNotificationConstant.REDUCE_ENERGY_PERATTACTED);
			NotificationCenter.DefaultCenter.AddObserver (this, JinXNotificationConstant.END_FEVER_MODE);
			feverTimeScaleManager = gameObject.GetComponent<FeverTimeScaleManager> ();
			feverStorageInput = gameObject.GetComponent<FeverStorageInput> ();
			lastRollHits = new List<RaycastHit> ();
			JinRuFeverTimes = 0;
	}

        /// <summary>
        /// The one fog tween these methods track. EnterFog, EnterReverseFogTo208 and EnterFog80
        /// kill it before starting another, so two of their tweens do not write fogDistance at
        /// once.
        /// </summary>
        DG.Tweening.Tweener fogTweener;

	void Start()
	{
		// Start runs after every Awake, so the player singleton and the EnterFeverUi object are
		// looked up here. GameObject.Find returns only active objects, so that UI must be active
		// at this point.
		playerScript = Player.sharedPlayer();
            ruchangUI = GameObject.Find("EnterFeverUi");
	}

        /// <summary>
        /// Re-shows HideGameobject objects for hits from the previous frame, comparing each one
        /// against this frame's rollHits; rollHits must already be filled, as Update does before
        /// calling.
        /// </summary>
        void GetGameobjectNeedShow()
        {
            foreach(var o1 in lastRollHits)
            {
                // The i == 0 clause runs the body once even when rollHits is empty, and
                // rollHits[i] is then not read because the Length check short-circuits. With 0
                // current hits, Length-1 is -1, so every previous hit's objects are shown again.
                for (int i = 0; i < rollHits.Length || i == 0; i++)
                {
                    if (rollHits.Length == 0 || rollHits[i].collider != o1.collider)
                    {
                        // For a non-empty rollHits, the show step is reached only at the last
                        // index and depends on whether that last hit's collider differs from o1's.
                        if (i >= rollHits.Length-1)
                        {
                            if (o1.collider.transform.parent != null)
                            {
                                // Every HideGameobject under the collider's parent is toggled, not
                                // just the object that was hit.
                                hideGameList = o1.collider.transform.parent.GetComponentsInChildren<HideGameobject>();
                                for (int j = 0; j < hideGameList.Length; j++)
                                {
                                    hideGameList[j].ShowGameObject();
                                }
                            }
                        }
                    }

                }
            }
        }

        /// <summary>
        /// Each frame, this handles occlusion first and then checks the two exit conditions:
        /// destination via fallToGround, and half-way via endFeverDuring.
        /// </summary>
        void Update()
        {
            if (startRay == true && playerScript.isFever ==true)
            {
                // The ray runs from the camera to a player bone found by fixed child indices. Its
                // length is exactly that distance, so only colliders between camera and player on
                // layer 25 (mask 1 << 25) are hit.
                this.camereRay.origin = Camera.main.transform.position;
                this.camereRay.direction = playerScript.transform.GetChild(3).GetChild(0).GetChild(0).GetChild(0).GetChild(1).transform.position - Camera.main.transform.position;
                this.rollHits = Physics.RaycastAll(this.camereRay, Vector3.Distance(playerScript.transform.GetChild(3).GetChild(0).GetChild(0).GetChild(0).GetChild(1).transform.position, Camera.main.transform.position), 1 << 25);
                // Objects no longer in the way are restored before lastRollHits is overwritten.
                // The comparison needs the old list, and showing after the hide loop would undo
                // the hiding.
                GetGameobjectNeedShow();
                this.lastRollHits.Clear();
                for (int i = 0; i < rollHits.Length; i++)
                {
                    lastRollHits.Add(rollHits[i]);
                    if (rollHits[i].collider.transform.parent != null)
                    {
                        hideGameList = rollHits[i].collider.transform.parent.GetComponentsInChildren<HideGameobject>();
                        for (int j = 0; j < hideGameList.Length; j++)
                        {
                            hideGameList[j].HideGameObject();
                        }
                    }
                }

            }


            // Destination exit: after EndFever sets fallToGround, the fever ends once the player
            // is exactly at ground level, not turning, and hits remain. EndFeverInDestination
            // clears isFever, so this fires once.
            if (playerScript.isFever)
            {
                dt = Player.dt;
                if(fallToGround)
                {
                    isInoutCmeraAnimation = true;
                    // At feverBlood 0 the half-way path from ReduceEnergyPerAttacted owns the
                    // exit, so this block stays out of it even though EndFever also set
                    // fallToGround.
                    if (feverBlood > 0 )
                    {                        
						if (playerScript.transform.localPosition.y == playerScript.basicMovement.GetCurrentGroundLevel() && !playerScript.basicLeftRigthMovement.isTurnning)
                        {                            
							EndFeverInDestination();
							playerScript.ingamedatamanager.enterFever = false;
                        }
                    }
                }
            }

			// Second stage of the half-way exit: once endFeverDuring is set, wait until the player
			// is grounded with no jump, roll, landing or turn. The flag is cleared first so the
			// exit starts only once.
			if (endFeverDuring && playerScript.transform.localPosition.y == playerScript.basicMovement.GetCurrentGroundLevel() 
				&& !playerScript.basicMovement.isJumping && !playerScript.basicMovement.isRoll 
                && !playerScript.basicMovement.isLanding && !playerScript.basicLeftRigthMovement.isTurnning
                )
            {
                endFeverDuring = false;
                isInoutCmeraAnimation = true;

                playerScript.cameraManager.followCamera.shouldFollowCamera = false;

                // The camera rig is moved onto a player bone, whose path depends on isSuitCase, so
                // the exit clip plays relative to the player; the same placement repeats wherever
                // a fever camera clip starts.
                if (playerScript.isSuitCase)
                {
                    Camera.main.transform.parent.position = Player.sharedPlayer().transform.GetChild(3).transform.GetChild(0).GetChild(0).GetChild(0).GetChild(0).position;
                }
                else
                {
                    Camera.main.transform.parent.position = Player.sharedPlayer().transform.GetChild(3).transform.GetChild(0).GetChild(0).GetChild(1).GetChild(0).GetChild(0).GetChild(1).position;

                }
                Camera.main.transform.parent.eulerAngles = Vector3.zero;
                Camera.main.transform.GetComponent<Animation>().Play("feverExOutCamera");
				// Half-way timings: total delay 4.4 + 0.4 = 4.8 s, return to ground after 2 s, fog
				// wait 2.1 s.
				StartCoroutine(ActualEndFever(eixtFeverAnimationTimeHalf + 0.4f, eixtHalfInFloorTime, eixtFeverHalfWaitforTweenFog,true));
                mAudioService.PlaytAudio("Stinger_F_Quit");
            }
        }
        /// <summary>
        /// Destination end, reached when fever finishes with hits left. It clears the fever flags,
        /// snaps the fog, hides fever objects and UI, runs the bravo sequence, and starts the
        /// full-length exit camera and ActualEndFever.
        /// </summary>
        private void EndFeverInDestination()
        {
            playerScript.isFever = false;
			isInFever = false;
			playerScript.clockScale = 1;
            feverStorageInput.ResetData();
            feverTimeScaleManager.ResetData();
			playerScript.CreateRoadFever = false;
			playerScript.isStop = true;
			playerScript.isControl = false;
			playerScript.cameraManager.followCamera.ShowFerverEnd ();


            // A time below 0.1 takes EnterFog's immediate path, so the fog is applied at once
            // instead of tweening.
            EnterFog(0);
			NotificationCenter.DefaultCenter.PostNotification(this,JinXNotificationConstant.HIDE_GAMEOBJECT_IN_FEVER);
			Hashtable ht = new Hashtable();
			ht.Add("time" , 0.3f);
			NotificationCenter.DefaultCenter.PostNotification(this,JinXNotificationConstant.JINX_UI_ALPHA_HIDE, ht);
			NotificationCenter.DefaultCenter.PostNotification(this,JinXNotificationConstant.JINX_LIFE_BAR_UI_HIDE);

            StartCoroutine("ShowBravo");

            playerScript.cameraManager.followCamera.shouldFollowCamera = false;

            if (playerScript.isSuitCase)
            {
                Camera.main.transform.parent.position = playerScript.transform.GetChild(3).transform.GetChild(0).GetChild(0).GetChild(0).GetChild(0).position;
            }
            else
            {
                Camera.main.transform.parent.position = playerScript.transform.GetChild(3).transform.GetChild(0).GetChild(0).GetChild(1).GetChild(0).GetChild(0).GetChild(1).position;
            }
            Camera.main.transform.parent.eulerAngles = Vector3.zero;
            Camera.main.transform.GetComponent<Animation>().Play("feverFinOutCamera");
            isInoutCmeraAnimation = true;
            // Full exit timings: 5.3 s total, return to ground after 3.8 s, fog wait 4.5 s.
            StartCoroutine(ActualEndFever(eixtFeverAnimationTime, eixtInFloorTime, eixtFeverWaitforTweenFog,false));
            StartCoroutine("DelayPlayerEndBack");

        }

        /// <summary>
        /// The outro stinger plays 0.5 s after the exit starts.
        /// </summary>
        IEnumerator DelayPlayerEndBack()
        {
            yield return new WaitForSeconds(0.5f);
            mAudioService.PlaytAudio("Stinger_F_Outro");
        }
        private GameObject ruchangUI;
        /// <summary>
        /// Runs alongside PlayRuChangUi, and StartFever starts both. This one also turns child 2 on
        /// at 2.5 s, both turn it off at 6.5 s, and only this one releases MyButton.isFreeze.
        /// </summary>
        IEnumerator PlayChangeUI()
        {
            yield return new WaitForSeconds(2.5f);
            ruchangUI.transform.GetChild(2).gameObject.SetActive(true);
            yield return new WaitForSeconds(4f);
            ruchangUI.transform.GetChild(2).gameObject.SetActive(false);
            MyButton.isFreeze = false;
        }
        /// <summary>
        /// First stage of the half-way exit after all hits are used. It clears the fever flags like
        /// the destination end, but fades fog and UI over exitFogComeTime and hides fever monsters
        /// and combo UI; TweenFogCompelet then hands over to Update.
        /// </summary>
        private void EndFeverInHalfWay()
        {

            Player.sharedPlayer().JinShenDuiGuai = FaLaoHuHang.JiaFaLao(925);
            

            StartCoroutine("ShowShutDown");
            playerScript.clockScale = 1;
            isInFever = false;
            playerScript.isFever = false;
            feverStorageInput.ResetData();
            feverTimeScaleManager.ResetData();
            playerScript.CreateRoadFever = false;
			playerScript.isStop = true;
			playerScript.isControl = false;
            playerScript.cameraManager.followCamera.ShowFerverEnd();


            // Fog and UI both fade over exitFogComeTime, and TweenFogCompelet waits the same time,
            // so the next stage starts as the fade completes.
            EnterFog(exitFogComeTime);
            Hashtable ht = new Hashtable();
            ht.Add("time", exitFogComeTime);
            NotificationCenter.DefaultCenter.PostNotification(this, JinXNotificationConstant.JINX_UI_ALPHA_HIDE, ht);
            NotificationCenter.DefaultCenter.PostNotification(this, JinXNotificationConstant.INGAME_FERVER_MONTSER_DISAPER);
            GameBattleManager.instance.GameComboInfoUIHide();
            StartCoroutine("TweenFogCompelet");

        }

        /// <summary>
        /// Posts the half-way-down event at once and the shutdown UI one second later.
        /// </summary>
        IEnumerator ShowShutDown()
        {
            NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.INGAME_FERVER_HALFWAY_DOWN);
            yield return new WaitForSeconds(1f);
            NotificationCenter.DefaultCenter.PostNotification(this, JinXNotificationConstant.JINX_FERVER_UI_SHOW_SHUTDOWN);
            yield return new WaitForSeconds(5.5f);
        }

        /// <summary>
        /// After the fog fade, hides fever objects and arms endFeverDuring so Update can wait for a
        /// grounded player.
        /// </summary>
        IEnumerator TweenFogCompelet()
        {
            yield return new WaitForSeconds(exitFogComeTime);
            NotificationCenter.DefaultCenter.PostNotification(this, JinXNotificationConstant.HIDE_GAMEOBJECT_IN_FEVER);
            endFeverDuring = true;
        }

        /// <summary>
        /// Sets the sky box affected by fog.
        /// material天空球material
        /// </summary>
        /// <param name="material">Material.</param>
		private void SetSkyBoxAffectedByFog(Material material)
        {
			// Shader.Find returns null when no shader of that name is in the build, so these
			// strings must match the shader names exactly, spaces included.
			material.shader = Shader.Find("Mobile/Vertex Colored");
        }

		private void SetSkyBoxNotAffectedByFog(Material material)
		{
			material.shader = Shader.Find("Mobile/Vertex Colored  Fog");
		}

		/// <summary>
		/// Precondition: GetCanBornAtRebirthPoint returned true, which fills reliveGameObj. The
		/// field is cleared afterwards so the same point is not used twice.
		/// </summary>
		private void SetPlayerPositionToRelivePoint()
		{        
			reliveGameObj.GetComponent<RelivePointObject>().SetPlayerToRelivePoint();
			reliveGameObj = null;        
		}

        /// <summary>
        /// Stores the forward revive point from the ObstacleManager at fixed child indices under
        /// the player's parent, even when the result is false. The result is true only if a point
        /// exists and the current road is absent or does not freeze left/right movement.
        /// </summary>
        private bool GetCanBornAtRebirthPoint()
        {
            reliveGameObj = Player.sharedPlayer().transform.parent.GetChild(4).GetChild(1).GetComponent<ObstacleManager>().GetForwardRebirthPoint();
            return (reliveGameObj != null) && (Player.sharedPlayer().roadFollower.pathScript == null || !Player.sharedPlayer().roadFollower.pathScript.freezeLeftRight);
        }

        /// <summary>
        /// Returns the player to the road after delyTime and lets it move for one frame. It then
        /// freezes the player again for the exit camera and, a second later, restores tools,
        /// shield, music and health and resets the camera.
        /// </summary>
        IEnumerator SetToGround(float delyTime)
        {
            yield return new WaitForSeconds(delyTime);

            startRay = true;
            lastRollHits.Clear();
            playerScript.FeverToRoad();
            playerScript.particleActiveManager.ReturnFeverSpeedLineParticle();
            playerScript.isStop = false;
            playerScript.isControl = true;
            // Either spawn at a revive point, or restore the ground level, vertical velocity and
            // gravity saved at entry so the player resumes the motion it had.
            if (GetCanBornAtRebirthPoint())
            {
                playerScript.basicMovement.SetOriginalCurrentGroundLevel(-1);
                SetPlayerPositionToRelivePoint();
            }
            else {
                playerScript.currentGroundLevel = currentGroundLevelBackup;
                playerScript.basicMovement.SetOriginalCurrentGroundLevel(-1);
                playerScript.basicMovement.SetVelocityY(enterFeverYVelocity);

                playerScript.basicMovement.SetGravity(enterFeverGravity);
            }
            // the reset obstacle manager lays the level again from the road the runner comes back to (a revive point's, which may be
            // the next road, or the one it left) and the road after it, as after TransferToXiang's reset
            RoadFollower follower = playerScript.roadFollower;
            follower.GetComponent<PatternManager>().OnNextRoadReady(follower.pathScript);
            follower.GetComponent<PatternManager>().OnNextRoadReady(follower.nextPathScript != null ? follower.nextPathScript : follower.pathAhead);

            // If the knife countdown is still running, swap back to the knife; StartFever swapped
            // it to normal.
            if (ToolManager.sharedToolManager.jinxElectricKnief.GetisStartDaoJiShi())
            {
                ToolManager.sharedToolManager.jinxElectricKnief.SetWeaponToKnief();
            }

            // The player is movable for this one frame only. After it, movement stops and the
            // position stays fixed until ActualEndFever releases it.
            yield return null;

            playerScript.isStop = true;
            playerScript.isControl = false;
            playerScript.basicMovement.SetFixPostion(true);
            if (playerScript.isSuitCase)
            {
                Camera.main.transform.parent.position = playerScript.transform.GetChild(3).transform.GetChild(0).GetChild(0).GetChild(0).GetChild(0).position;
            }
            else
            {
                Camera.main.transform.parent.position = playerScript.transform.GetChild(3).transform.GetChild(0).GetChild(0).GetChild(1).GetChild(0).GetChild(0).GetChild(1).position;
            }
            Camera.main.transform.parent.eulerAngles = Vector3.zero;
            // feverBlood is 0 only when the hits ran out, so this picks the half-way particle for
            // that exit and the final particle for a destination end.
            if (feverBlood == 0) {
                playerScript.particleActiveManager.CreateFeverOutHalfParticle(1, playerScript.transform.GetChild(4).transform);

            } else {
                playerScript.particleActiveManager.CreateFeverOutFinalParticle(1, playerScript.transform.GetChild(4).transform);

            }

            // Stops the same track DelayPlayBGM started, using the shared feverBGMnumber.
            mAudioService.StopBGM("BGM_JinXFeever" + feverBGMnumber);
            playerScript.cameraManager.followCamera.TweenBackGroundColor(0);

			playerScript.cameraManager.followCamera.EnterReverseFog (exitFogTweenTime);

			yield return new WaitForSeconds(1);

			ToolManager.sharedToolManager.ResartAllPreGameTool();
            ToolManager.sharedToolManager.jinxShield.OnShield(3f, true);
                mAudioService.PlayBGM("BGM_Jinx", 0, true, true, 1);
                mAudioService.TweenAudioVolumeByName("BGM_Jinx", 1, 2);
            // On a fever end while guide 8 has not yet occurred, the guide is marked, its end is
            // posted, and the player clock is set to a tiny non-zero scale while Time.timeScale
            // stays 1.
            if (!JinxServiceFactory.SharedJinxServiceFactory().GetNewbieGuideService().IsGuideOccured(8))
            {
                JinxServiceFactory.SharedJinxServiceFactory().GetNewbieGuideService().SetGuideIndex(8);
                JinxServiceFactory.SharedJinxServiceFactory().GetNewbieGuideService().BanGuideOccurrence(8, true);
                JinxServiceFactory.SharedJinxServiceFactory().GetNewbieGuideService().InputEvent("DoNotPremisson", InputType.SLICE);
                NotificationCenter.DefaultCenter.PostNotification(this, JinXNotificationConstant.SHOW_FEVER_GUIDE_END);
                Time.timeScale = 1;
                Player.sharedPlayer().clockScale = 0.000001f;
            }
            JinxServiceFactory.SharedJinxServiceFactory().GetFunctionOpenService().RemovePreloadLevel("s000");
            this.playerScript.ingamedatamanager.addBlood(false,99);
            Player.sharedPlayer().JinShenDuiGuai = FaLaoHuHang.JiaFaLao(9);
            // Releases the button freeze set by EndFever. SetCameraParament then snaps the camera
            // offsets back if the camera manager allows it.
            MyButton.isFreeze = false;
            this.SetCameraParament();
        }


        /// <summary>
        /// coroutine
        /// </summary>
        /// <returns>The actual end fever.</returns>
		/// <param name="isHalfWayEnd">Is half way end</param>
        IEnumerator ActualEndFever(float delyTime,float toGroundTime , float tweenFogWaitTime , bool isHalfWayEnd)
		{
			// Shared exit for both ends. Destination trace (5.3, 3.8, 4.5): setFog at 3 s,
			// SetToGround at 3.8 s, score and UI restore at 4.5 s, animator switch at 5.3 s, then
			// 1.2 s more because exitFogTweenTime 2 exceeds 0.8. Half-way trace (4.8, 2, 2.1):
			// setFog at 1.5 s, ground at 2 s, restore at 2.1 s, animator switch at 4.6 s, control
			// at 4.8 s with no extra wait.
			playerScript.JinShenDuiGuai = FaLaoHuHang.JiaFaLao(925);
			isEndinHalfWay = isHalfWayEnd;
			playerScript.SetisFeverPuaseCombTime (true);

			playerScript.particleActiveManager.RecycleFeverInParticle();

			NotificationCenter.DefaultCenter.PostNotification(this,JinXNotificationConstant.SHOW_GAMEOBJECT_IN_GROUND);
			NotificationCenter.DefaultCenter.PostNotification(this,JinXNotificationConstant.SHOW_GROUND_MONSTER);
			NotificationCenter.DefaultCenter.PostNotification(this,JinXNotificationConstant.JINX_JIANBIAN_TOP_SHOW);
			NotificationCenter.DefaultCenter.PostNotification(this,JinXNotificationConstant.JIN_MONSTER_LIFEBAR_SHOW);

            if (!JinxServiceFactory.SharedJinxServiceFactory().GetNewbieGuideService().IsGuideOccured(8))
            {
                if (isEndinHalfWay)
                {
                    FlurryStatisticsGame.Guide_CompleteFeverGuide(0);
                }
                else {
					FlurryStatisticsGame.Guide_CompleteFeverGuide(1);
                }

            }
			StartCoroutine("SetToGround", toGroundTime);
			StartCoroutine("ShowFeverEndUi");
			// tweenFogWaitTime must be at least 3 here, or 1.5 on the half-way branch. A smaller
			// value makes the second wait non-positive, so the restore below would follow setFog
			// with no gap.
			if (!isHalfWayEnd) {
				

				yield return new WaitForSeconds (3);
				playerScript.cameraManager.followCamera.setFog ();
				yield return new WaitForSeconds (tweenFogWaitTime-3);
			} else {
				yield return new WaitForSeconds (1.5f);
				playerScript.cameraManager.followCamera.setFog ();
				yield return new WaitForSeconds (tweenFogWaitTime-1.5f);
			}
			playerScript.ingamedatamanager.RefreshScoremultiplierAfterFever();
            GameBattleManager.instance.SetFeverGetScore( Player.sharedPlayer().ingamedatamanager.GetCurrentFeverScore());
            GameBattleManager.instance.FeverUIHide();
            NotificationCenter.DefaultCenter.PostNotification(this, JinXNotificationConstant.JINX_FERVER_UI_HIDE);

            // Raised only on exit, so during a fever JinRuFeverTimes still equals the number of
            // completed fevers; DelayPlayBGM and the task count in StartFever rely on that.
            JinRuFeverTimes++;



            playerScript.ingamedatamanager.SetMaxEnergy();

            ShowGamePlan();
            NotificationCenter.DefaultCenter.PostNotification(this,JinXNotificationConstant.JINX_CAMERA_SHOW);
            playerScript.ingamedatamanager.ResumeCurrectScoreAfterFever();


			Hashtable ht = new Hashtable();
			ht.Add("timeShow" , exitFogTweenTime);
			NotificationCenter.DefaultCenter.PostNotification(this,JinXNotificationConstant.JINX_UI_ALPHA_SHOW,ht);
			GameBattleManager.instance.RefreshBloodUI();

			//shi xian hu gan dun
			if (playerScript.ingamedatamanager.GetHaveHuGanDun () == FaLaoHuHang.JiaFaLao(234)) {
				playerScript.particleActiveManager.ShowHuGanDaoParticle();
			}

			// The half-way branch posts the animator switch 0.2 s early and waits out the rest, so
			// control returns at delyTime on both branches.
			if (isHalfWayEnd) {
				yield return new WaitForSeconds (delyTime - tweenFogWaitTime - 0.2f);
				NotificationCenter.DefaultCenter.PostNotification (this, NotificationConstant.INGAME_CHANGE_ANIMATORCONTROLLER);
				yield return new WaitForSeconds (0.2f);
			} else {
				yield return new WaitForSeconds (delyTime - tweenFogWaitTime);
				NotificationCenter.DefaultCenter.PostNotification (this, NotificationConstant.INGAME_CHANGE_ANIMATORCONTROLLER);
			}
            // Hands the camera back to follow mode and clears the movement flags the exit froze.
            playerScript.cameraManager.followCamera.shouldFollowCamera = true;
            isInoutCmeraAnimation = false;            
            Camera.main.transform.localPosition = new Vector3(0, 0.5f, 2);
            Camera.main.transform.localEulerAngles = Vector3.zero;

            playerScript.isStop = false;
            playerScript.isControl = true;

            playerScript.basicMovement.SetFixPostion(false);
            playerScript.basicMovement.isJumping = false;
            playerScript.basicMovement.isRoll = false;
            playerScript.basicMovement.isLanding = false;
            playerScript.basicLeftRigthMovement.isTurnning = false;

            yield return null;
            // One frame later, re-enables the player child that HideGamaObjectEffect turned off at
            // entry, and stops the occlusion ray.
            playerScript.transform.GetChild(3).GetChild(0).GetChild(0).GetChild(1).GetChild(0).GetChild(0).gameObject.SetActive(true);
            startRay = false;
            StartCoroutine("DelayShowPause");

            NotificationCenter.DefaultCenter.PostNotification(this, JinXNotificationConstant.RETURN_MONSTER_STATE_FOR_PLAYER_OUT_TO_FEVER);
            NotificationCenter.DefaultCenter.PostNotification(this, JinXNotificationConstant.LET_ALL_MONSTER_IDEL);



          
           
			// Keeps the life bar and skybox step behind the UI fade: if the animator wait was
			// shorter than exitFogTweenTime, the remainder is waited here.
			if (exitFogTweenTime > delyTime-tweenFogWaitTime) {
				yield return new WaitForSeconds (exitFogTweenTime-delyTime+tweenFogWaitTime);
			}

            NotificationCenter.DefaultCenter.PostNotification(this,JinXNotificationConstant.JINX_LIFE_BAR_UI_SHOW);
			playerScript.cameraManager.followCamera.TweenFogToSkyBox (tweenBackGroundColorTime);
			GameBattleManager.instance.ShowRoleUserInfoYueKaUI (YueKaState.YueKa);

			playerScript.particleActiveManager.ShowOrHideRandomNumbPartical (true);
            playerScript.cameraManager.followCamera.AdjustCamera();

			playerScript.cameraManager.followCamera.SetBaclGroundColorToGround();
            // Last step of the exit; a new fever can start only from here on.
            isCanNextFever = true;
		}

		IEnumerator ShowFeverEndUi(){
			yield return new WaitForSeconds (showFeverEndUiDelayTime);
			ShowFeverSettleMentUI();
		}

        private void ShowFeverSettleMentUI()
        {
            StartCoroutine("DelayShowFeverSettleMentUI");
        }
        IEnumerator DelayShowFeverSettleMentUI()
        {
            yield return new WaitForSeconds(delayShowFeverSettleMentUITime);
            GameBattleManager.instance.EndFeverShowFeverTotalFenShu();
            //稍微延迟显示
            playerScript.ingamedatamanager.GetFeverJiangli();
            
        }

        /// <summary>
        /// Resumes the combo timer 1.5 s after control returns, then 1.6 s later shows the pause
        /// button and allows the share popup again.
        /// </summary>
        IEnumerator DelayShowPause()
        {
            yield return new WaitForSeconds(1.5f);
            playerScript.SetisFeverPuaseCombTime(false);
            yield return new WaitForSeconds(1.6f);
            GameBattleManager.instance.ShowPauseBth();
            ScreenshotTool.SetCanAutoPopupShareWindow(true);
        }
        /// <summary>
        /// Records which exit ActualEndFever is running; the guide statistics read it.
        /// </summary>
        private bool isEndinHalfWay = false;

        /// <summary>
        /// Turns children 0, 1 and 2 of EnterFeverUi on at 0.5, 1.5 and 2.6 s after entry, and all
        /// three off at 6.5 s.
        /// </summary>
        IEnumerator PlayRuChangUi()
        {
            yield return new WaitForSeconds(0.5f);
            ruchangUI.transform.GetChild(0).gameObject.SetActive(true);
            yield return new WaitForSeconds(1f);
            ruchangUI.transform.GetChild(1).gameObject.SetActive(true);
            yield return new WaitForSeconds(1.1f);
            ruchangUI.transform.GetChild(2).gameObject.SetActive(true);

            yield return new WaitForSeconds(3.9f);
            ruchangUI.transform.GetChild(0).gameObject.SetActive(false);
            ruchangUI.transform.GetChild(1).gameObject.SetActive(false);
            ruchangUI.transform.GetChild(2).gameObject.SetActive(false);
        }

		/// <summary>
		/// Refuses entry during results or a checkpoint, while a previous exit is still running
		/// (isCanNextFever), with blood under 1, after a fall or crash death, or with the player
		/// below y 0. Otherwise it freezes the player, hides world and UI, and starts the entry
		/// coroutines.
		/// </summary>
		private void StartFever()
		{
			//不能进入状态判定条件
			if (Player.sharedPlayer ().isInResult || Player.sharedPlayer().isInCheckPoint
				|| FeverModeManager.isCanNextFever == false || Player.sharedPlayer().ingamedatamanager.getBlood() <1
                ||Player.sharedPlayer().fallDie
                ||Player.sharedPlayer().crashDie
                || Player.sharedPlayer().transform.localPosition.y < 0)
            {
                return;
            }
            FeverModeManager.isCanNextFever = false;

            if (isTweenFog)
            {
                return;
            }

            playerScript.particleActiveManager.ShowOrHideRandomNumbPartical(false);
            isFeverEntryAniMation = true;
            GameBattleManager.instance.HidePauseBth();
            ScreenshotTool.SetCanAutoPopupShareWindow(false);
            //pause btn and role count enterfever will show back
            GameBattleManager.instance.ShowRoleUserInfoYueKaUI(YueKaState.None);
            NotificationCenter.DefaultCenter.PostNotification(this, JinXNotificationConstant.CLOSE_ALLHINT_ARROW);
			// 避免特效在飞行中叠加出现,in-fever 特效 0 时间进入 fever 特效 消失 ， out-fever 0 时间开始 out-fever
			Player.sharedPlayer().particleActiveManager.Recyclefeverjinru();

			//hide hu gan dun
			playerScript.particleActiveManager.HideHuGanDaoPartical();

            Player.sharedPlayer().ingamedatamanager.JustaddBloodd();

			Player.sharedPlayer().SetisFeverPuaseCombTime (true);
			//fever临时措施
			Player.sharedPlayer().RefrehsComboEndTimes();

			playerScript.isStop = true;
			playerScript.isControl = false;
			isInFever = true;

            SetCameraParament();

            //切割状态下，不可能进入飞天状态
            playerScript.SetIsSuperJump(false, true);

			// Restores normal time and ends any ongoing roll with its attack target cleared, so no
			// roll state carries into fever.
			Time.timeScale = 1;
			if(playerScript.basicMovement.isRoll == true){				
				playerScript.rayCastManager.SetIsAttack ();
				playerScript.rayCastManager.CleanTarget ();
				playerScript.basicMovement.EndRoll ();
			}
			Player.sharedPlayer().normalAttackTimeScaleManerger.NormalizedTimeScale ();


			//发送进入fever 成功条件通知
			NotificationCenter.DefaultCenter.PostNotification(this,JinXNotificationConstant.PLAYER_GO_TO_FEVER);

            //播放燃冲的动画
            StartCoroutine(PlayRuChangUi());


            Player.sharedPlayer().basicMovement.StopClimb(true, true, true, true);

			// With the default of 5, five counted hits trigger the half-way exit.
			feverBlood = feverMaxBlood;

            playerScript.ingamedatamanager.SetEnergy(0);

            mAudioService.PlaytAudio("Stinger_F_Intro");
            mAudioService.PauseBGM("BGM_Jinx", true);
            StartCoroutine("DelayPlayBGM");

            // Blocks re-entry until ActualStartFever clears this after the fog wait.
            isTweenFog = true;
			playerScript.CreateRoadFever = true;

			playerScript.cameraManager.followCamera.ShowFerverStart ();

            NotificationCenter.DefaultCenter.PostNotification(this,NotificationConstant.INGAME_ON_HIDE_FISH_FAR);
			playerScript.basicMovement.isDiveDown = false;
			playerScript.basicMovement.isDown = false;
			playerScript.basicMovement.isRoll = false;
            playerScript.AOTNiuBi = FaLaoHuHang.JiaFaLao(0);
            // Saved before zeroing so SetToGround can give the player back its entry motion.
            enterFeverYVelocity = playerScript.basicMovement.GetVelocityY();
            enterFeverGravity = playerScript.basicMovement.GetGravity();
            playerScript.basicMovement.SetVelocityY(0);
            playerScript.basicMovement.SetGravity(0);

            playerScript.basicMovement.SetFixPostion(true);

            Hashtable ht = new Hashtable();
            ht.Add("time", enterFogComeTime);
            NotificationCenter.DefaultCenter.PostNotification(this,JinXNotificationConstant.JINX_UI_ALPHA_HIDE,ht);
			NotificationCenter.DefaultCenter.PostNotification(this,JinXNotificationConstant.JINX_INGAME_TASK_PAGE_HIDE);
            NotificationCenter.DefaultCenter.PostNotification(this, JinXNotificationConstant.JINX_JIANBIAN_TOP_HIDE);
            NotificationCenter.DefaultCenter.PostNotification(this, JinXNotificationConstant.JINX_FEVER_CAMERA_SHOW);

            //单手滑动相机放入这里，防止进入fever切换到dash模式相机移动
            playerScript.ingamedatamanager.enterFever = true;

            startRay = true;
            this.lastRollHits.Clear();

            playerScript.cameraManager.followCamera.SetBackGroundColorToFever();
            GameBattleManager.instance.FeverUIShow();
            StartCoroutine(PlayChangeUI());

            EnterFog (enterFogComeTime);

            HideGamePlan();
            NotificationCenter.DefaultCenter.PostNotification(this, JinXNotificationConstant.JINX_CAMERA_HIDE);

            // Three entry coroutines run in parallel from here: ground hiding, the entry camera
            // clip, and ActualStartFever after the fog wait.
            StartCoroutine(HideGamaObjectEffect());
            StartCoroutine ("PlayEnterCamreaAnimation");
            StartCoroutine("ActualStartFever");

			// Counts this entry too, since JinRuFeverTimes is raised only on exit, so the first
			// fever reports 1.
			int CanLingLuTimes = JinRuFeverTimes + 1;
			//如果实在新手教程中则不更新领取任务进度量
			if (!Player.sharedPlayer ().isGuide) {
				mRenWuJianTingManager.AddEnterFeverTimesTimes(FaLaoHuHang.JiaFaLao(1));
				mRenWuJianTingManager.RefreshMaxEnterFeverTimesTimes(FaLaoHuHang.JiaFaLao(CanLingLuTimes));
			}

			//飞刀临时bug
			if (ToolManager.sharedToolManager.jinxElectricKnief.GetisStartDaoJiShi ()) {
				// SetToGround undoes this if the countdown is still running at exit.
				ToolManager.sharedToolManager.jinxElectricKnief.SetWeaponToNormal();
			}

        }

        /// <summary>
        /// Applies fever-coloured linear fog from 0 to 300; a time under 0.1 s applies it at once.
        /// </summary>
        public void EnterFog(float time)
        {
            if (time < 0.1f)
            {

                // This immediate path returns without killing fogTweener, so any running tween
                // keeps writing fogEndDistance.
                MgrRenderSettings.instance.SetFogLinear(PostEffectFever.FeverBgFogColor, 0, 300);
                return;
            }
            if (fogTweener != null) {
				// Kill(false) stops the old tween without jumping it to its end value.
				fogTweener.Kill(false);
				fogTweener = null;
			}
            fogDistance = 300;
            MgrRenderSettings.instance.SetFogLinear(PostEffectFever.FeverBgFogColor, 0, 300);
            // The tween starts and ends at 300, so for its duration it rewrites 300 into
            // fogEndDistance on every update.
            fogTweener = DOTween.To(() => fogDistance, x => fogDistance = x, 300, time).OnUpdate(TweenUnityFogUpdate);

        }

		public void EnterReverseFogTo208(float time){
			if (fogTweener != null) {
				fogTweener.Kill(false);

				fogTweener = null;
			}
			fogDistance = 300;
			MgrRenderSettings.instance.SetFogLinear(PostEffectFever.FeverBgFogColor, 0, 300);
			fogTweener = DOTween.To(() => fogDistance, x => fogDistance = x, 300, time).OnUpdate(TweenUnityFogUpdate);
        }


        /// <summary>
        /// Unlike the other two, this starts from the renderer's current fog end and tweens it down
        /// to 250.
        /// </summary>
        public void EnterFog80(float time)
        {
            if (fogTweener != null)
            {
                fogTweener.Kill(false);
                fogTweener = null;
            }
            fogDistance = MgrRenderSettings.instance.fogEndDistance;
            MgrRenderSettings.instance.SetFog(PostEffectFever.FeverBgFogColor);

            fogTweener = DOTween.To(() => fogDistance, x => fogDistance = x, 250, time).OnUpdate(TweenUnityFogUpdate);

        }

        /// <summary>
        /// The tween only changes fogDistance; this OnUpdate callback copies it into the render
        /// settings on each step.
        /// </summary>
        private void TweenUnityFogUpdate()
        {
            MgrRenderSettings.instance.fogEndDistance = fogDistance;
        }

        /// <summary>
        /// Plays the voice line at 0.2 s and the fever track at 3.2 s. The track cycles by
        /// JinRuFeverTimes % 5: counts 0 to 4 give tracks 0 to 4, and the sixth fever (count 5)
        /// wraps back to 0.
        /// </summary>
        IEnumerator DelayPlayBGM()
        {
            yield return new WaitForSeconds(0.2f);
            mAudioService.PlayYuYin("c000_VO_FranzyIn");
            yield return new WaitForSeconds(3f);
            feverBGMnumber = JinRuFeverTimes % 5;
            mAudioService.PlayBGM("BGM_JinXFeever" + feverBGMnumber, 0, true, false, 1);
            mAudioService.TweenAudioVolumeByName("BGM_JinXFeever" + feverBGMnumber, 1, 2);
        }


        /// <summary>
        /// Entry core, started by StartFever. After the 2.99 s fog wait it clears the ray and the
        /// player effects; 0.01 s later it switches the skybox and road, raises the ground level
        /// and sets isFever, then runs the two later fog steps.
        /// </summary>
        IEnumerator ActualStartFever()
		{
			TaskService.SharedTaskService.OnKPIChanged (TaskService.TARGET_TYPE_IN_FEVER, 1);
            yield return new WaitForSeconds(enterFogComeTime);
            startRay = false;
            // Deactivates everything under the player's child 4, the transform passed to the fever
            // particle calls.
            for (int i = 0; i < Player.sharedPlayer().transform.GetChild(4).childCount; i++)
            {
                Player.sharedPlayer().transform.GetChild(4).GetChild(i).gameObject.SetActive(false);
            }
            yield return new WaitForSeconds(playerEntercamreaAnimation);
			playerScript.ChangeSkyBoxToFever();


            isTweenFog = false;

			playerScript.cameraManager.AbortTweenCameraGroundLevel();

            fogTweener = DOTween.To(() => fogDistance, x => fogDistance = x, 300, 0.2f).OnUpdate(TweenUnityFogUpdate);

            playerScript.particleActiveManager.CreateFeverInParticle(1.5f, playerScript.transform.GetChild(4).transform);
            playerScript.particleActiveManager.CreateFeverSpeedLineParticle(3.1f, playerScript.transform.parent.GetChild(6).transform);

            playerScript.TransmitToFever();
			playerScript.basicMovement.isJumping = false;
			playerScript.basicMovement.isRoll = false;
            playerScript.basicMovement.isLanding = false;
            playerScript.basicLeftRigthMovement.isTurnning = false;


            // The ground level is backed up before it is raised; SetToGround restores this value.
            currentGroundLevelBackup = playerScript.basicMovement.GetCurrentGroundLevel();
			playerScript.basicMovement.SetCurrentGroundLevel(ferverEndHeight);
            playerScript.basicMovement.SetOriginalCurrentGroundLevel(1);
			fallToGround = false;

			NotificationCenter.DefaultCenter.PostNotification(this,NotificationConstant.INGAME_FERVER_LIUCHENG_ANIMATION);
			NotificationCenter.DefaultCenter.PostNotification(this,NotificationConstant.INGAME_RESET_SEA_PATTERN);
			NotificationCenter.DefaultCenter.PostNotification(this,JinXNotificationConstant.JINX_FERVER_UI_SHOW_FRENZY);

            // isFever turns on only here, about 3 s after StartFever, and from then on Update
            // watches for the exit.
            playerScript.isFever = true;

            StartCoroutine("PlayEnterCamreaAnimationFever");
            yield return new WaitForSeconds(feverTweenFogTo208DelayTime);
            EnterReverseFogTo208 (feverTweenFogTo208DuringTime);
            yield return new WaitForSeconds(feverTweenFogTo208DuringTime);
            EnterFog80(feverTweenFogTo80DuringTime);
        }

		/// <summary>
		/// After the zero-length default delay, hides ground objects, a wall and ground monsters,
		/// and turns off the player child that ActualEndFever re-enables.
		/// </summary>
		IEnumerator HideGamaObjectEffect()
		{
			yield return new WaitForSeconds(hideGroundGameobjectDelatTime);

			NotificationCenter.DefaultCenter.PostNotification(this,JinXNotificationConstant.HIDE_GAMEOBJECT_IN_GROUND);
			playerScript.cameraManager.followCamera.HideWall1();
			NotificationCenter.DefaultCenter.PostNotification(this,JinXNotificationConstant.HIDE_GROUND_MONSTER);

			playerScript.transform.GetChild(3).GetChild(0).GetChild(0).GetChild(1).GetChild(0).GetChild(0).gameObject.SetActive(false);
		}

        /// <summary>
        /// One frame after entry, starts the camera clip and posts the enter event.
        /// </summary>
        IEnumerator PlayEnterCamreaAnimation()
        {           
            yield return null;            

            StartCoroutine("EndEnterAnimation");
            NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.INGAME_FERVER_ENTER);
        }

        /// <summary>
        /// Plays the entry camera clip relative to a player bone, waits 6.2 s, then tweens rig and
        /// camera to a fixed pose over feverFixCameraPostionTime. It then returns follow and
        /// position control, about 6.4 s after StartFever.
        /// </summary>
        IEnumerator EndEnterAnimation()
        {
			playerScript.cameraManager.followCamera.shouldFollowCamera = false;
            Camera.main.transform.GetComponent<Animation>().Play("feverInCamera");

            yield return null;

			playerScript.ResetAllCameraTweener();

            isPlayInCameraAnimation = true;
            if (playerScript.isSuitCase)
            {
                Camera.main.transform.parent.position = playerScript.transform.GetChild(3).transform.GetChild(0).GetChild(0).GetChild(0).GetChild(0).position;
            }
            else
            {
                Camera.main.transform.parent.position = playerScript.transform.GetChild(3).transform.GetChild(0).GetChild(0).GetChild(1).GetChild(0).GetChild(0).GetChild(1).position;
            }
            Camera.main.transform.parent.eulerAngles = Vector3.zero;
            yield return new WaitForSeconds(6.2f);

            DOTween.To(() => Camera.main.transform.parent.eulerAngles,
                x => Camera.main.transform.parent.eulerAngles = x,
                new Vector3(17.2f, 0, 0), feverFixCameraPostionTime);
            DOTween.To(() => Camera.main.transform.parent.position,
               x => Camera.main.transform.parent.position = x,
               new Vector3(4000, 4006, -7.2f), feverFixCameraPostionTime);
            DOTween.To(() => Camera.main.transform.localPosition,
               x => Camera.main.transform.localPosition = x,
               new Vector3(0, 0.5f, 2), feverFixCameraPostionTime);
            DOTween.To(() => Camera.main.transform.localEulerAngles,
               x => Camera.main.transform.localEulerAngles = x,
               Vector3.zero, feverFixCameraPostionTime);
			yield return new WaitForSeconds(feverFixCameraPostionTime);
			
            playerScript.basicMovement.SetFixPostion(false);
			playerScript.cameraManager.followCamera.shouldFollowCamera = true;
            isPlayInCameraAnimation = false;


            isFeverEntryAniMation = false;


            GameBattleManager.instance.ShowPauseBth();
            ScreenshotTool.SetCanAutoPopupShareWindow(true);
        }
        /// <summary>
        /// Started when isFever turns on. The first wait is 0.5 - 2 + 2.5 = 1 s with the defaults,
        /// then the UI fades in over showUiTime. The second wait is 2 + 0.2 = 2.2 s, after which
        /// control returns, vertical motion is zeroed, and the fever animator and time scale apply.
        /// </summary>
        IEnumerator PlayEnterCamreaAnimationFever()
        {          
            yield return new WaitForSeconds(enterFogTweenTime - showUiTime+2.5f);
            playerScript.ingamedatamanager.RefreshScoreBeforeEnterFever();
            Hashtable ht = new Hashtable();
            ht.Add("timeShow", showUiTime);
            NotificationCenter.DefaultCenter.PostNotification(this, JinXNotificationConstant.JINX_UI_ALPHA_SHOW, ht);
            ToolManager.sharedToolManager.PuaseAllInGameTool();
            GameBattleManager.instance.GameBattleSetUIState(true);         
            yield return new WaitForSeconds(showUiTime + feverFixCameraPostionTime);
            GameBattleManager.instance.ShowRoleUserInfoYueKaUI(YueKaState.YueKa);
            playerScript.isStop = false;
            playerScript.isControl = true;

                this.transform.localPosition = new Vector3(playerScript.transform.localPosition.x, ferverEndHeight,
                    playerScript.transform.localPosition.z);
                playerScript.gravity = 0;

                playerScript.velocityY = 0;
          


            NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.INGAME_CHANGE_ANIMATORCONTROLLER_FEVER);

			feverTimeScaleManager.SetFeverTimeScale ();

			if (playerScript.isAttackMontser == true) {
				playerScript.isAttackMontser = false;
			}

			playerScript.AOTIsAttacke = false;
			playerScript.SetisFeverPuaseCombTime (false);
		}

        /// <summary>
        /// Starts the destination exit: pauses combo time, freezes buttons, and sets fallToGround
        /// for Update. The half-way path also calls it first; there, feverBlood 0 keeps Update from
        /// ending at the destination.
        /// </summary>
        public void EndFever()
        {	
			
			playerScript.SetisFeverPuaseCombTime (true);
			MyButton.isFreeze = true;
            fallToGround = true;
        }

        private void EndFeverMode()
        {         
            EndFever();
        }

        /// <summary>
        /// Posts the destination-down event, the bravo UI 0.52 s later, and the voice line after
        /// another 0.5 s.
        /// </summary>
        IEnumerator ShowBravo()
        {
            NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.INGAME_FERVER_DESTINATION_DOWN);

            yield return new WaitForSeconds(0.52f);
            NotificationCenter.DefaultCenter.PostNotification(this, JinXNotificationConstant.JINX_FERVER_UI_SHOW_BRAVO);
            yield return new WaitForSeconds(0.5f);

            mAudioService.PlayYuYin("c000_VO_FranzyOut");
        }

      
        IEnumerator SetIsAttacked()
        {
            yield return new WaitForSeconds(0.1f);
            isAttacking = false;
        }

        /// <summary>
        /// Hits within 0.1 s of the last counted one are ignored. Each counted hit takes one fever
        /// blood and restarts the beat sound; with feverMaxBlood 5, the fifth counted hit reaches 0
        /// and runs EndFever and then the half-way exit.
        /// </summary>
        public void ReduceEnergyPerAttacted()
        {
            if (isAttacking)
            {
                return;
            }

            isAttacking = true;
            StartCoroutine("SetIsAttacked");

            feverBlood--;
            mAudioService.StopAudio("SFX_Beat");
            mAudioService.PlaytAudio("SFX_Beat");

            GameBattleManager.instance.RefreshBloodUI();
            NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.INGAME_ON_SWITCH_BEATTACK);

            if (feverBlood <= 0)
            {
                playerScript.ingamedatamanager.SetFeverScoreMultiplier(1);
                EndFever();
                EndFeverInHalfWay();
                playerScript.ingamedatamanager.enterFever = false;
                GameBattleManager.instance.HidePauseBth();
                ScreenshotTool.SetCanAutoPopupShareWindow(false);
            }
        }

        public int GetFeverBlood()
        {
            return feverBlood;
        }

        public int GetFeverMaxBlood()
        {
            return feverMaxBlood;
        }

        //show come end animation
		public void PlayerComeEndCameraAnimation(){
			// Tweens yaw, height and distance toward the slope values over
			// enterSlopeUpAnimationDuring and sets the pitch; the Out method tweens back to the
			// camera manager's origin values.
			playerScript.cameraManager.StaertTweenYawWithOutBack (yawOfsset,enterSlopeUpAnimationDuring);
			playerScript.cameraManager.StartTweenHeigthOffset (cameraHeigthOffset, enterSlopeUpAnimationDuring);
			playerScript.cameraManager.StartTweenBackWard (camerBackWard, enterSlopeUpAnimationDuring);
			playerScript.cameraManager.StopEulerAnglesTween (eulerAnglesX);
		}

		public void PlayerOutEndCamerAnimation(){
			playerScript.cameraManager.StaertTweenYawWithOutBack(0,outSlopeUpAnimationDuring);
			playerScript.cameraManager.StartTweenHeigthOffset (playerScript.cameraManager.originHeigthOffset, outSlopeUpAnimationDuring);
			playerScript.cameraManager.StartTweenBackWard (playerScript.cameraManager.originBackWard, outSlopeUpAnimationDuring);
			playerScript.cameraManager.StopEulerAnglesTween (0);
		}
		//因为过渡贴图修改，飞行模式中修改一些参数
		public void PlayerComeEndCameraAnimationInNormal(){
			playerScript.cameraManager.StaertTweenYawWithOutBack (yawOfsset_normal,enterSlopeUpAnimationDuring_normal);
			playerScript.cameraManager.StartTweenHeigthOffset (cameraHeigthOffset_normal, enterSlopeUpAnimationDuring_normal);
			playerScript.cameraManager.StartTweenBackWard (camerBackWard_normal, enterSlopeUpAnimationDuring_normal);
			playerScript.cameraManager.StopEulerAnglesTween (eulerAnglesX_normal);
		}

        /// <summary>
        /// Snaps, with no tween, the camera yaw, height, distance and pitch back to origin, but
        /// only when the camera manager allows a reset; this runs at fever entry and at the end of
        /// SetToGround.
        /// </summary>
        public void SetCameraParament()
        {
            if (playerScript.cameraManager.GetIsCanReset())
            {
                playerScript.cameraManager.StopYaw(0);
                playerScript.cameraManager.StopHeightOffset(playerScript.cameraManager.originHeigthOffset);
                playerScript.cameraManager.stopBackWard(playerScript.cameraManager.originBackWard);
                playerScript.cameraManager.StopEulerAnglesTween(0);
            }
        }

		public void PlayerOutEndCamerAnimationInNormal(){
			playerScript.cameraManager.StaertTweenYawWithOutBack(0,outSlopeUpAnimationDuring_normal);
			playerScript.cameraManager.StartTweenHeigthOffset (playerScript.cameraManager.originHeigthOffset, outSlopeUpAnimationDuring_normal);
			playerScript.cameraManager.StartTweenBackWard (playerScript.cameraManager.originBackWard, outSlopeUpAnimationDuring_normal);
			playerScript.cameraManager.StopEulerAnglesTween (0);
		}





		//相机动画，速度加快
		public void TweenComeEndSpeed(){
			// Example: a speed of 20 becomes 30 over 0.6 s, and TweenComeOutSpeed returns it to
			// 20. Calling the out method first would tween the speed to 0, since the saved value
			// starts at 0.
			cameraAnimationOriginSpeed = playerScript.basicMovement.roadFollower.speed;
			DOTween.To(() => playerScript.basicMovement.roadFollower.speed,
				x =>  playerScript.basicMovement.roadFollower.speed =x,
				cameraAnimationOriginSpeed+speedUpNum,enterSlopeUpAnimationDuring);
		}

		public void TweenComeOutSpeed(){
			DOTween.To(() => playerScript.basicMovement.roadFollower.speed,
				x =>  playerScript.basicMovement.roadFollower.speed =x,
				cameraAnimationOriginSpeed,outSlopeUpAnimationDuring);
		}
		//显示/隐藏 plan
		private void ShowGamePlan(){
			// Both plane methods post the same notification and differ only in the ShowPlane flag.
			Hashtable ht = new Hashtable ();
			ht ["ShowPlane"] = true;
			NotificationCenter.DefaultCenter.PostNotification(this, JinXNotificationConstant.Notify_Show_PlaneColorTexture,ht);
		}
		private void HideGamePlan(){
			Hashtable ht = new Hashtable ();
			ht ["ShowPlane"] = false;
			NotificationCenter.DefaultCenter.PostNotification (this, JinXNotificationConstant.Notify_Show_PlaneColorTexture, ht);
		}

        /// <summary>
        /// Static count of completed fevers, shared by every instance and reset in Awake.
        /// </summary>
        private static int JinRuFeverTimes = 0;
        public int GetJinRuFeverTimes()
        {
            return JinRuFeverTimes;
        }
}
