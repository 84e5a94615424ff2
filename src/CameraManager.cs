/*
 * Drives a FollowCamera from the shared Player every frame. Update copies the player's X onto a
 * camera target object and derives a height offset from the player's Y above a smoothed ground
 * level. It then sets the target's height and followCamera.height from that offset. The usedTween
 * flag chooses between a clamped, ratio-based height and a jump offset built up from vertical
 * velocity. The ground level, yaw, aiming offset, backward, height offset and player Y move each
 * run as a linear tween: a duration of -1 means idle, a Start method sets it to 0, and Update
 * advances it by Player.dt and snaps it to the end value.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class CameraManager : MonoBehaviour 
{
	public FollowCamera followCamera;

	[HideInInspector]
	public float cameraGroundLevel;
	public bool usedTween=true;
	public float diveSpeed=30f;
	public float jumpSpeed=10f;
	public float diveResetPositionTime=0.8f;
	public float jumpResetPositionTime=0.2f;
	public float fallBound=6.5f;
	public float diveBound=6.5f;
	public float attackFlyMonsterRiseHeigth=1f;
	public float attactFlyMonsterRiseTime=0.3f;
	public float attackFeverFlyMonsterRiseHeigth=1f;
	public float attactFeverFlyMonsterRiseTime=0.3f;
	public float originBackWard; 
	public float delayedTime;
	public bool isInitDelayedData;
	public Vector3 targetDelayedLocalPosition=Vector3.zero;
	public float targetDelayedHeight; 

	private float cameraGroundLevelStart;
	private float cameraGroundLevelEnd;
	/// <summary>
	/// A negative duration marks this tween as idle; StartTweenCameraGroundLevel sets it to 0 and
	/// Update runs it until t reaches 1.
	/// </summary>
	private float cameraGroundLevelDuration = -1f;
	private float cameraGroundLevelTotalTime;
	/// <summary>
	/// Lowest height offset allowed outside fever; Update also uses it to pull the ground level
	/// down when the player sinks past it.
	/// </summary>
	private const float minCamHeightOffset = -5f;
	private float cameraHeigthOffset = 1f;

	/// <summary>
	/// Set in Awake to the first child of this object's parent; Update and the CameraPosition
	/// properties move its local position.
	/// </summary>
	private GameObject cameraTarget;
	private bool manualCameraTargetY;
	private float playerLocalYUponAdjustHeightUp;
	private float swimDownCameraTargetYOffset;
	private float swimDownCameraHeightOffset;
	private float cameraTargetXDelayTime;
	/// <summary>
	/// Ring buffers of recent Player.dt and player X values, live from everyFrameStart to
	/// everyFrameEnd; at most 29 of the 30 slots are live, since a full buffer drops its oldest
	/// entry.
	/// </summary>
	private float[] everyFrameDt = new float[30];
	private float[] everyFrameTargetX = new float[30];
	/// <summary>
	/// Starts at -1 so the first Update writes slot 0.
	/// </summary>
	private int everyFrameEnd = -1;
	private int everyFrameStart;
	/// <summary>
	/// Number of frames back from the newest that cover cameraTargetXDelayTime; the count is reused
	/// while isInitDelayedData holds.
	/// </summary>
	private int targetDelayedIndexOffset;

	private float yawEnd;
	private float yawStart;
	private float yawDuration = -1f;
	private float yawTotalTime;
	public float yawOffset=10f;
	/// <summary>
	/// When true, a finished yaw tween that ends away from zero starts a second tween back to zero.
	/// </summary>
	private bool yawBack;
	private float heigthOffsetDuration=-1f;
	private float heigthOffsetEnd;
	private float heigthOffsetStart;
	private float heigthOffsetTotalTime;
	public float originHeigthOffset;
	[SerializeField]
	private float backTwennCameraOffsetTime=0.3f;
	public float yawTweenCamreaOffsetTime = 0.2f;
	[SerializeField]
	private float yawBackTwennCameraOffsetTime = 0.2f;
	public Vector3 feverOffset=Vector3.zero;

	private float backWardDuration = -1f;
	private float backWardEnd;
	private float backWardStart;
	private float backWardTotalTime;
	public float tweenCamreaOffsetTime = 0.2f;
	private Vector3 camreaOffsetEnd = Vector3.zero;
	private Vector3 camreaOffsetStart = Vector3.zero;
	private float camreaOffsetTotalTime;
	private float camreaOffsetDuration = -1f;

	private bool zMove;
	[SerializeField]
	private float cameraHeigthOffsetLimit=6f;

	private float cameraTargetGroundLevel;

	/// <summary>
	/// In non-tween mode these are the velocity scale for the rise threshold, the share of falling
	/// speed that lowers the camera, and the share of the player's tweened Y offset that the camera
	/// copies.
	/// </summary>
	private float cameraJumpYVelocity=16f;
	private float camerJumpDownRatio=0.5f;
	private float camerJumpTweenRatio=0.95f;
	private float speedThreholdValue;

	/// <summary>
	/// Subtracted from followCamera.height in non-tween mode; it is read from basicMovement while
	/// following, or eased by StartTweenPlayerYMove.
	/// </summary>
	private float playerYMove;
	private float playerYMoveDuration = -1f;
	private float playerYMoveEnd;
	private float playerYMoveStart;
	private float playerYMoveTotalTime;

	void Awake()
    {

		// Needs a parent with at least one child and a FollowCamera on this object; the
		// FollowCamera's starting heigthOffset and backward are stored in public fields.
		cameraTarget = transform.parent.GetChild(0).gameObject;
		swimDownCameraTargetYOffset = 0f;
		swimDownCameraHeightOffset = 0f;
		followCamera = GetComponent<FollowCamera>();
		originHeigthOffset = followCamera.heigthOffset;
        originBackWard = followCamera.backward;
	}

    /// <summary>
    /// Starts from the current level, so a call during a running tween restarts it from wherever
    /// the level has reached.
    /// </summary>
    public void StartTweenCameraGroundLevel(float _cameraGroundLevelEnd, float _cameraGroundLevelTotalTime)
	{
		cameraGroundLevelStart = cameraGroundLevel;
		cameraGroundLevelEnd = _cameraGroundLevelEnd;
		cameraGroundLevelDuration = 0f;

		cameraGroundLevelTotalTime = _cameraGroundLevelTotalTime;
	}

	public void AbortTweenCameraGroundLevel()
	{
		cameraGroundLevelDuration = -1f;
		// Cancels the tween and sets the level to a fixed 1.
		cameraGroundLevel = 1f;
	}

	public void SetCameraGroundLevel(float groundLevel)
	{
		cameraGroundLevel = groundLevel;
	}

	void Start()
	{
		
	}

	public void ClearCameraDleay ()
	{
		// Makes the next Update recount the delayed frame offset from the buffer.
		isInitDelayedData = false;
	}

	void Update ()
    {
		if (!Player.sharedPlayer ().GetInited ()) {
			return;
		}
		// The target's X follows the player's X directly; only Y and Z are computed below.
		CameraPositionX = Player.sharedPlayer().transform.localPosition.x;
		everyFrameEnd = (everyFrameEnd + 1) % everyFrameDt.Length;
		everyFrameDt [everyFrameEnd] = Player.dt;
		everyFrameTargetX [everyFrameEnd] = Player.sharedPlayer().transform.localPosition.x;
		// When the slot after the newest is the oldest, the buffer is full, so the oldest entry is
		// dropped.
		if ((everyFrameEnd + 1) % everyFrameDt.Length == everyFrameStart % everyFrameDt.Length) {
			everyFrameStart += 1;
			everyFrameStart %= everyFrameTargetX.Length;
		}
		float dtTotal = 0;
		int index = everyFrameEnd;
		// Reuse the cached offset, wrapping the index back into the buffer.
		if (targetDelayedIndexOffset != 0 && isInitDelayedData) {
			index = everyFrameEnd-targetDelayedIndexOffset;
			if (index <= 0) {
				index = everyFrameDt.Length+index-1;
			}
			index %= everyFrameDt.Length;
		} else {
			targetDelayedIndexOffset = 0;
			// Otherwise walk back from the newest frame, summing dt and counting frames, until the
			// sum reaches cameraTargetXDelayTime or the oldest entry is hit. Example: with dt 0.02
			// and a delay of 0.05, three frames sum to 0.06 and the offset ends at 2.
			while (true) {
				//没有数据直接返回
				if (everyFrameStart == index) {
					targetDelayedHeight = followCamera.targetObject.transform.localPosition.y;
					dtTotal = 0;
					break;
				}
				dtTotal += everyFrameDt [index];
				if (dtTotal >= cameraTargetXDelayTime) {
					isInitDelayedData = true;
					dtTotal = 0;
					break;
				}
				// Step back, wrapping from slot 0 to the last slot.
				if (index == 0) {
					index = everyFrameDt.Length;
				}
				index--;
				targetDelayedIndexOffset++;
				index %= everyFrameDt.Length;
			}
		}


		// With a total time of zero, t becomes infinite after a positive dt, so the level snaps to
		// its end in one frame.
		if (cameraGroundLevelDuration >= 0f) {
			cameraGroundLevelDuration += Player.dt;
			float t = cameraGroundLevelDuration / cameraGroundLevelTotalTime;
			cameraGroundLevel = cameraGroundLevelStart + (cameraGroundLevelEnd - cameraGroundLevelStart) * t;
		
			if (t >= 1) {
				cameraGroundLevel = cameraGroundLevelEnd;
				cameraGroundLevelDuration = -1f;
			}
		}
		if (!usedTween) {
			if (Player.sharedPlayer().basicMovement.GetGravity () != 0 && followCamera.shouldFollowCamera) {
				// The threshold scales with the jump's starting speed: a jump speed of 20 gives 16
				// * 20 / 20 = 16.
				speedThreholdValue = cameraJumpYVelocity * Player.sharedPlayer().basicMovement.GetJumpOriginSpeed() / 20f;
				// Rising fast grows the offset at the threshold rate rather than the full
				// velocity; slower rising adds the velocity itself; falling lowers it at half
				// speed through camerJumpDownRatio.
				if (Player.sharedPlayer().basicMovement.GetVelocityY() >= speedThreholdValue) {
					
					swimDownCameraHeightOffset += speedThreholdValue * Player.dt;
				
				} else if (Player.sharedPlayer().basicMovement.GetVelocityY() < speedThreholdValue && Player.sharedPlayer().basicMovement.GetVelocityY() >= 0) {
					swimDownCameraHeightOffset += Player.sharedPlayer().basicMovement.GetVelocityY() * Player.dt;
				
				} else if(Player.sharedPlayer().basicMovement.GetVelocityY()<0){
					swimDownCameraHeightOffset += Player.sharedPlayer().basicMovement.GetVelocityY() * Player.dt *camerJumpDownRatio;
				
				}
			
			} else if (!Player.sharedPlayer ().basicMovement.isTweenY ()) {
			
				SetToOriginalPosition ();
			}
			// A Y tween on the player replaces the accumulated offset with 95% of the tween's
			// offset.
			if (Player.sharedPlayer ().basicMovement.isTweenY () && followCamera.shouldFollowCamera) {
				swimDownCameraHeightOffset = (Player.sharedPlayer ().basicMovement.GetTweenLocalYOffset ()) * camerJumpTweenRatio;
				
			} else if (Player.sharedPlayer ().basicMovement.GetGravity () == 0) {
			
				SetToOriginalPosition ();
			
			
			}
		
		}
		// Example: player Y 12 over ground 3 gives 9, clamped to the limit of 6; values below -5
		// are raised to -5 unless the player is in fever.
		float heightOffset = (Player.sharedPlayer().transform.localPosition.y - cameraGroundLevel);
		if (heightOffset < minCamHeightOffset && !Player.sharedPlayer ().isFever) {
			heightOffset = minCamHeightOffset;
		}
		if(heightOffset > cameraHeigthOffsetLimit)
        {
			heightOffset = cameraHeigthOffsetLimit;
        }

		if (followCamera != null)
        {
			float targetHeigth = -9999f;
			if (manualCameraTargetY)
            {
				// Linear map of this object's Y: at cameraHeigthOffset it gives
				// cameraHeigthOffset, and at playerLocalYUponAdjustHeightUp it gives
				// cameraHeigthOffset plus cameraBaseHeight.
				targetHeigth = cameraHeigthOffset + followCamera.cameraBaseHeight * (transform.localPosition.y - cameraHeigthOffset) / (playerLocalYUponAdjustHeightUp - cameraHeigthOffset);
            }
			else if(!usedTween)
            {
				targetHeigth = (followCamera.cameraBaseHeight + transform.localPosition.y);
            }
			else
            {
				// Only part of the height offset lowers the target. Example: base 2, Y 10, offset
				// 4 and ratio 0.25 give 2 + 10 - 4 * 0.75 = 9.
				targetHeigth = (followCamera.cameraBaseHeight + transform.localPosition.y - heightOffset * (1f-followCamera.jumpCameraTargetHeightRatio));
            }
			targetHeigth += swimDownCameraTargetYOffset;

			// X keeps the player X set above; Z sits cameraBaseFront ahead of this object.
			cameraTarget.transform.localPosition = new Vector3(cameraTarget.transform.localPosition.x, targetHeigth, transform.localPosition.z + followCamera.cameraBaseFront);
            if (!usedTween)
            {
                // Height is rebuilt from heightBackUp each frame, so the adjustments below do not
                // build up across frames.
                followCamera.height = followCamera.heightBackUp;
                if (swimDownCameraHeightOffset!=0&&followCamera.shouldFollowCamera)
                {
                    // playerYMove is refreshed only while an offset exists and the camera follows;
                    // otherwise it keeps its last or tweened value.
                    playerYMove =Player.sharedPlayer().basicMovement.GetTotalYMove();
                }
                followCamera.height -=playerYMove;
                followCamera.height += swimDownCameraHeightOffset;
                if (followCamera.height > 82)
                {
                    followCamera.height = 82;
                }
               

            }
            else
            {
                // The offset lowers the height by the target ratio and raises it by the height
                // ratio: heightBackUp 10, offset 4 and ratios 0.25 and 0.5 give 10 - 1 + 2 = 11.
                followCamera.height = followCamera.heightBackUp - heightOffset * followCamera.jumpCameraTargetHeightRatio + heightOffset * followCamera.jumpCameraHeightRatio;
			}
		}
		else
		{
			Debug.Log ("road follower follow camera is NULL");
		}

		// A ground level of -1 from basicMovement falls back to the raycast result.
		if(Player.sharedPlayer().basicMovement.GetCurrentGroundLevel()==-1)
        {
			cameraTargetGroundLevel = Player.sharedPlayer().basicMovement.GetCurrentGroudLevelByRay();
        }
        else
        {
			cameraTargetGroundLevel = Player.sharedPlayer().basicMovement.GetCurrentGroundLevel();
		}

		// Differences of 0.001 or less are ignored.
		if (cameraGroundLevel != cameraTargetGroundLevel &&
			Mathf.Abs(cameraTargetGroundLevel - cameraGroundLevel) > 0.001) {
			// If the offset is at its floor, the level is first moved to this object's Y plus 5,
			// the clamp edge, before tweening.
			if(heightOffset<=minCamHeightOffset)
			{
				cameraGroundLevel = transform.localPosition.y- minCamHeightOffset;
			}
			// A drop takes 0.1 s per unit, so a drop of 4 takes 0.4 s; a rise takes 0.2 s. While
			// the level still differs, this restarts the tween from the current level every frame,
			// so each frame covers dt / totalTime of the remaining gap.
			if (cameraTargetGroundLevel < cameraGroundLevel) {
				StartTweenCameraGroundLevel (cameraTargetGroundLevel, 0.1f * Mathf.Abs (cameraTargetGroundLevel - cameraGroundLevel));
			}
			else 
			{
				StartTweenCameraGroundLevel(cameraTargetGroundLevel, 0.2f);
			}
		}
		if (yawDuration >= 0f) {
			yawDuration += Player.dt;
			float t = (yawDuration / yawTotalTime);
			SetYaw (yawStart + (yawEnd - yawStart) * t);
		
			if (t >= 1) {
				SetYaw(yawEnd);
				yawDuration = -1f;
				// The return tween through StartTweenYaw ends at 0, so it does not chain again.
				if (Mathf.Abs (GetYaw()) > 0f&&yawBack) {
					StartTweenYaw (0f, yawBackTwennCameraOffsetTime);
				}
			}
		}	
		if(camreaOffsetDuration >= 0f)
		{
			camreaOffsetDuration += Player.dt;
			float t = (camreaOffsetDuration / camreaOffsetTotalTime);
			followCamera.localOffsetAfterAiming = camreaOffsetStart + ((camreaOffsetEnd - camreaOffsetStart) * t);
		
			if (t >= 1) {
				followCamera.localOffsetAfterAiming = camreaOffsetEnd;
				camreaOffsetDuration = -1f;
				// A non-zero aiming offset eases back to zero; that return tween ends at zero and
				// stops.
				if (followCamera.localOffsetAfterAiming != Vector3.zero) {
					
					StartTweenCameraOffset(Vector3.zero, backTwennCameraOffsetTime);
				}
			}


		}

		if (zMove) {
			// Moves the camera forward along world Z at the road follower's speed while
			// CameraMoveZ(true) holds.
			followCamera.cameraTransform.position+=(Vector3.forward.normalized*Player.sharedPlayer ().basicMovement.roadFollower.speed*Player.dt);



		}
		// Backward, height offset and player Y move are plain linear tweens with no return step,
		// using the same -1 idle convention.
		if (backWardDuration>= 0f) {
			backWardDuration += Player.dt;
			float t = (backWardDuration / backWardTotalTime);
			followCamera.backward=backWardStart + ((backWardEnd - backWardStart) * t);
			if(t >= 1)
			{
				backWardDuration = -1f;
				followCamera.backward=backWardEnd;
			}
		}
		if (heigthOffsetDuration>= 0f) {
			heigthOffsetDuration += Player.dt;
			float t = (heigthOffsetDuration / heigthOffsetTotalTime);
			followCamera.heigthOffset=heigthOffsetStart + ((heigthOffsetEnd - heigthOffsetStart) * t);
			if(t >= 1)
			{
				heigthOffsetDuration = -1f;
				followCamera.heigthOffset=heigthOffsetEnd;
			}
		}
        if (playerYMoveDuration >= 0f)
        {
            playerYMoveDuration += Player.dt;
            float t = (playerYMoveDuration / playerYMoveTotalTime);
            playerYMove = playerYMoveStart + ((playerYMoveEnd - playerYMoveStart) * t);
            if (t >= 1)
            {
                playerYMoveDuration = -1f;
                playerYMove = playerYMoveEnd;
            }
        }

    }

	public void CameraMoveZ(bool forwardMove)
	{
		zMove = forwardMove;
	}
		
	/// <summary>
	/// Each setter rebuilds the whole local position, because Transform.localPosition returns a
	/// copy whose components can't be assigned in place.
	/// </summary>
	public float CameraPositionX
	{
		get
		{
			return cameraTarget.transform.localPosition.x;
		}
		set
		{
			cameraTarget.transform.localPosition = new Vector3(value, cameraTarget.transform.localPosition.y, cameraTarget.transform.localPosition.z);
		}
	}

	public float CameraPositionY
	{
		get
		{
			return cameraTarget.transform.localPosition.y;
		}
		set
		{
			cameraTarget.transform.localPosition = new Vector3(cameraTarget.transform.localPosition.x, value, cameraTarget.transform.localPosition.z);
		}
	}

	private float GetYaw()
	{
		return followCamera.yaw;
	}

	private void SetYaw(float yawValue)
	{
		followCamera.yaw = yawValue;
	}

	/// <summary>
	/// Starts from the current yaw; yawBack makes Update ease it back to zero once it ends.
	/// </summary>
	public void StartTweenYaw(float yaw, float time)
	{
		yawBack = true;
		yawStart = GetYaw();
		yawEnd = yaw;
		yawDuration = 0f;
		yawTotalTime = time;
	}

	/// <summary>
	/// Cancels any yaw tween and sets the yaw at once.
	/// </summary>
	public void StopYaw(float _yaw)
	{

		yawDuration = -1f;
		SetYaw(_yaw);
	}

	/// <summary>
	/// Same as StartTweenYaw, but the yaw stays at its end value.
	/// </summary>
	public void StaertTweenYawWithOutBack(float yaw, float time)
	{
		yawBack = false;
		yawStart = GetYaw();
		yawEnd = yaw;
		yawDuration = 0f;
		yawTotalTime = time;
	}
	/// <summary>
	/// Cancels the height offset tween and sets the value at once.
	/// </summary>
	public void StopHeightOffset(float _heightOffset)
	{
		heigthOffsetDuration = -1f;
		followCamera.heigthOffset = _heightOffset;
	}
	public void StartTweenHeigthOffset(float _heightOffset, float time)
	{
		heigthOffsetStart = followCamera.heigthOffset;
		heigthOffsetEnd =_heightOffset;
		heigthOffsetDuration = 0f;
		heigthOffsetTotalTime = time;
	}

    /// <summary>
    /// Starts from playerYMove's current value, which Update may also overwrite from basicMovement
    /// while following.
    /// </summary>
    public void StartTweenPlayerYMove(float _yMove, float time)
    {
        playerYMoveStart = playerYMove;
        playerYMoveEnd = _yMove;
        playerYMoveDuration = 0f;
        playerYMoveTotalTime = time;
    }

    public void stopBackWard(float _backWard)
	{

        backWardDuration = -1f;
        followCamera.backward = _backWard;
    }
    public void StartTweenBackWard(float _backWard, float time)
	{
		backWardStart = followCamera.backward;
		backWardEnd = _backWard;
		backWardDuration = 0f;
		backWardTotalTime = time;
	}

	public bool GetIsCanReset()
	{
		
		// True only while the backward and height offset tweens are both running.
		if (backWardDuration >= 0f && heigthOffsetDuration >= 0f) {
			return true;
		} else {
		
			return false;
		}



	}

	public void StopEulerAnglesTween(float _eulerAnglesX)
	{
		// Sets the first child's X rotation directly and clears the stored X angle.
		followCamera.cameraTransform.GetChild(0).localEulerAngles = new Vector3(_eulerAnglesX,0f,0f);
		followCamera.localEulerAnglesX = 0f;
	}
    void SetLocalEulerAnglesX()
    {
        // Applies the stored X angle to the camera's first child.
        followCamera.cameraTransform.GetChild(0).localEulerAngles = new Vector3(followCamera.localEulerAnglesX,0f,0f);
    }

	/// <summary>
	/// Starts from the current aiming offset; Update eases it back to zero after it ends.
	/// </summary>
	public void StartTweenCameraOffset(Vector3 cameraOffset, float time)
	{

		camreaOffsetStart = followCamera.localOffsetAfterAiming;
		camreaOffsetEnd = cameraOffset;
		camreaOffsetDuration = 0f;
		camreaOffsetTotalTime = time;

	}

	public void SetNotUsedDelayPosition()
	{
		followCamera.usedDaleyPosition = false;
	}
		
	public void SetUsedDelayPostition()
	{
		// Started by name; WaitForSeconds counts Unity's scaled time, not Player.dt.
		StartCoroutine("UsedDelayPostion");
	}

	private IEnumerator UsedDelayPostion()
	{
		yield return new WaitForSeconds(delayedTime);
		followCamera.usedDaleyPosition = true;
	}

	public void SetFollowCameraToFalse()
	{
		// After delayedTime seconds the FollowCamera stops following.
		StartCoroutine("DelaySetCmaeraTofalse");
	}

	IEnumerator DelaySetCmaeraTofalse()
	{
		yield return new WaitForSeconds(delayedTime);
		followCamera.shouldFollowCamera = false;
	}

	private void SetToOriginalPosition()
	{
		// Acts only in non-tween mode.
		if (usedTween) {
			return;
		}
		if (swimDownCameraHeightOffset != 0) {
			// Moves the current displacement (offset minus playerYMove) into heigthOffset and
			// eases that to 0 over 0.2 s, then zeroes both sources so the rebuilt height returns
			// to heightBackUp.
			followCamera.heigthOffset = swimDownCameraHeightOffset-playerYMove;
			StartTweenHeigthOffset (0f, 0.2f);
			swimDownCameraHeightOffset = 0f;
		    playerYMove = 0f;

        }
	}

	public void SetOrigin()
	{
		// Logs and resets only in non-tween mode.
		if (usedTween) {
			return;
		}
		Debug.Log ("set to origin  .... ");
		SetToOriginalPosition();

	}


	public void FixCameraHeigth()
    {
    }
}
