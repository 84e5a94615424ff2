/*
 * Each frame this component moves the parent of the main camera to follow a target object, and it
 * passes background, sky and fog requests on to a GameBackGround found in the scene. LateUpdate
 * calls Apply only while shouldFollowCamera is true. Apply places the rig relative to the target,
 * aims it at the target, then orbits it around the target's parent by pitch and yaw using two
 * helper objects made in Awake. StartRefrezzeYAxis and Update open a timed window in which Apply
 * can hold the rig's height and X angle at the previous frame's values. Fog tweens drive
 * fogDistance through DOTween and copy it into MgrRenderSettings.
 */
using System;
using UnityEngine;
using DG.Tweening;

public class FollowCamera : MonoBehaviour {
	public float distance = 7;
	public float heightBackUp = 3;
	public float jumpCameraTargetHeightRatio = 0.5f;
	public float jumpCameraHeightRatio = 0.35f;
	public float cameraBaseFront;
	public bool usedDaleyPosition = true;
	public float distanceBackUp;
    public float backward;
    public float heigthOffset;
    public float finalHeightBackup;
    public float fogDistance = -30000;
	private Vector3 _maiCameraOriginPostion= new Vector3(0, 0, 2);

	public Vector3 maiCameraOriginPostion {
		get {
			return _maiCameraOriginPostion;
		}
		set { 
			_maiCameraOriginPostion = value;
		}
	}

	private Vector3 _maiCameraOriginAngle;

	public Vector3 maiCameraOriginAngle {
		get {
			return _maiCameraOriginAngle;
		}
		set { 
			_maiCameraOriginAngle = value;
		}
	}

	private float _height = 3.0f;
	public float height{
		get
		{
		return _height;
		}
		set
		{
		_height = value;
		}

	}

	public float angleThreshold = 45.0f;	
	public float yaw;
	public float pitch;
	public Transform cameraTransform;
	public GameObject targetObject;
	public float cameraBaseHeight;
	/// <summary>
	/// Overwritten at the start of every Apply before it is read, so the Vector3.one default never
	/// reaches the camera.
	/// </summary>
	Vector3 cameraLastFramePosition = Vector3.one;//last frame position
	public Vector3 CurPos;
	public Vector3 CurAngle;

	private GameBackGround _m_gameBg;
	/// <summary>
	/// The result is cached only when it is non-null, so while no GameBackGround exists every
	/// access runs FindObjectOfType again.
	/// </summary>
	public GameBackGround m_gameBg{
		get {
			if (_m_gameBg == null) {
				_m_gameBg = UnityEngine.Object.FindObjectOfType<GameBackGround> ();
			}
			return _m_gameBg;
		}
	}

	public Vector3 localOffsetAfterAiming=Vector3.zero;
    public float localEulerAnglesX;
    private bool _shouldFollowCamera;

	/// <summary>
	/// LateUpdate reads this flag every frame, and the setter also passes the new value to the
	/// shared Player when one exists.
	/// </summary>
	public bool shouldFollowCamera{
		get {
			return _shouldFollowCamera;
		}
		set {
			_shouldFollowCamera = value;

			if (Player.sharedPlayer() != null) {
				Player.sharedPlayer().SetPlayerCamerashouldFollowCamera(_shouldFollowCamera);
			}
		
		}
	}

	private GameObject dummyCamera,dummyCenter;
	private DG.Tweening.Tweener fogTweener;
	[SerializeField]
	private bool followPositionOnly = false;


	void Awake () {
		// The rig is the parent of the main camera, so the main camera must have a parent; the
		// camera then keeps its local offset inside the rig.
		cameraTransform = Camera.main.transform.parent;
		// Helper objects that Apply uses only to rotate the camera pose around the target's
		// parent.
		dummyCamera = new GameObject ("dummy camera");
		dummyCenter = new GameObject ("dummy center");
	}
	public void Start()
	{
		if (!followPositionOnly) {
			AdjustCamera ();
		}
		finalHeightBackup = heightBackUp;
		distanceBackUp = distance;
	}
	
	/// <summary>
	/// A value of -1 means no freeze window is running, and 0 or more is the time elapsed in the
	/// window.
	/// </summary>
	private float delayTime = -1f;
	private float endTime = -1f;
	private bool isTurnNing;

    private float eulerAnglesX;
    private bool isCanRefrezze;
	void Update()
    {
		if (delayTime >= 0)
        {
			// Example: with a camera delay of 0.2 and time 0.5, endTime is 0.8, and the window
			// closes on the first Update where the summed Player.dt passes 0.8.
			delayTime += Player.dt;
			if (delayTime > endTime)
            {
				isTurnNing = false;
				delayTime = -1f;
			}
		}
	}

	public void StartRefrezzeYAxis(float time)
	{
		delayTime = 0;
		isTurnNing = true;
        //default add 0.1f
        endTime = Player.sharedPlayer().cameraManager.delayedTime + time + 0.1f;
	}

	private void Apply() {
		// Saved before the rig is moved, so the freeze step at the end can restore the previous
		// frame's height and X angle.
		cameraLastFramePosition = cameraTransform.position;
        eulerAnglesX = cameraTransform.eulerAngles.x;

		// The fetched delayed pose only acts as a gate: if it is null, Apply returns early and the
		// rig keeps last frame's transform.
		if (Player.sharedPlayer().cameraManager.delayedTime != 0 && Player.sharedPlayer().cameraManager.isInitDelayedData && usedDaleyPosition) {
            
            PositionAndRotation resultPostionRation = Player.sharedPlayer().basicMovement.roadFollower.GetPostionByDelayTime(Player.sharedPlayer().cameraManager.delayedTime);
			Debug.Log ("resultPostionRoation====null===="+(resultPostionRation==null));
            if (resultPostionRation == null) {
			
				return;
			}
			cameraTransform.position =  targetObject.transform.position;

			// Moves the rig down the target's up axis by the target's local height, which places
			// it under the target.
			cameraTransform.position -=  targetObject.transform.up*targetObject.transform.localPosition.y;
			// LookRotation aligns the rig with the target's forward and up, then FromToRotation
			// turns that forward toward the target, so the rig faces the target while keeping its
			// roll close to the target's up.
			cameraTransform.rotation =  Quaternion.FromToRotation(targetObject.transform.forward, targetObject.transform.position - cameraTransform.position)*Quaternion.LookRotation(targetObject.transform.forward,targetObject.transform.up);
		} else {
			cameraTransform.position =  targetObject.transform.position;
			// Example: with distance 7, backward 0, height 3 and heigthOffset 0, the rig sits 7
			// units along the target's forward axis and 3 units up.
			cameraTransform.position += targetObject.transform.forward * (distance-backward);
			cameraTransform.position += targetObject.transform.up * (height+heigthOffset);
			cameraTransform.rotation =  Quaternion.FromToRotation(targetObject.transform.forward, targetObject.transform.position - cameraTransform.position)*Quaternion.LookRotation(targetObject.transform.forward,targetObject.transform.up);
		}

		dummyCenter.transform.position =  targetObject.transform.parent.position;
		dummyCenter.transform.rotation =  targetObject.transform.parent.rotation;
		dummyCamera.transform.position =  cameraTransform.position;
		dummyCamera.transform.rotation =  cameraTransform.rotation;
		// Parenting keeps the dummy camera's world pose, so rotating the center afterwards by
		// pitch and yaw orbits the camera around the target's parent at the same offset.
		dummyCamera.transform.parent =  dummyCenter.transform;
		dummyCenter.transform.rotation =  dummyCenter.transform.rotation * Quaternion.Euler (pitch, yaw, 0f);

		cameraTransform.position =  dummyCamera.transform.position;
		// Truncates toward zero: y 2.345678 becomes 2.3456, and the X angle keeps three decimals.
		cameraTransform.position =  new Vector3(cameraTransform.position.x,(int)(cameraTransform.position.y*10000)/10000f,cameraTransform.position.z);
		cameraTransform.rotation =  dummyCamera.transform.rotation;
		cameraTransform.eulerAngles =  new Vector3((int)(cameraTransform.eulerAngles.x*1000)/1000f,cameraTransform.eulerAngles.y,cameraTransform.eulerAngles.z);	


		// Each offset component is scaled along the matching axis of the player's parent: right,
		// up and forward.
		cameraTransform.transform.localPosition+= ((localOffsetAfterAiming.x)*Player.sharedPlayer().transform.parent.right+localOffsetAfterAiming.y*Player.sharedPlayer().transform.parent.up+localOffsetAfterAiming.z*Player.sharedPlayer().transform.parent.forward);

        // The freeze is skipped in fever, on a special road marked slow-up or slow-down, and when
        // the player is more than 3 units above the ground level.
        if (!Player.sharedPlayer().isFever && isTurnNing)
        {

            //处理滑板下摄像机的转动问题
            if (Player.sharedPlayer().basicMovement.GetNowSpecialRoadPath() == null)
            {
                isCanRefrezze = true;
            }
            else
            {
                if (Player.sharedPlayer().basicMovement.GetNowSpecialRoadPath().isSlowpUp || Player.sharedPlayer().basicMovement.GetNowSpecialRoadPath().isSlowpDown)
                {

                    isCanRefrezze = false;
                }
                else
                {
                    isCanRefrezze = true;
                }
            }

            if (Player.sharedPlayer().transform.localPosition.y - Player.sharedPlayer().basicMovement.GetCurrentGroundLevel() > 3)
            {
                isCanRefrezze = false;

            }
            if (isCanRefrezze)
            {
                // Keeps this frame's X and Z but restores last frame's height and X angle, so the
                // rig does not tilt or bob during the window.
                cameraTransform.transform.position = new Vector3(cameraTransform.transform.position.x, cameraLastFramePosition.y, cameraTransform.transform.position.z);
                cameraTransform.transform.eulerAngles = new Vector3(eulerAnglesX, cameraTransform.transform.eulerAngles.y, cameraTransform.transform.eulerAngles.z);
            }
        }
    }
	private void TweenUnityFogUpdate()
	{
		MgrRenderSettings.instance.fogEndDistance = fogDistance;
	}
	public void AdjustCamera()
	{
		if(m_gameBg!=null)
		{
			m_gameBg.AdjustCamera();
		}
	}
	public void SetBackGroundColorToFever()
	{
		if(m_gameBg!=null)
		{
			m_gameBg.SetBackGroundColorToFever();
		}

	}
	public void setFog()
	{
		// Opaque fog colour from the background, with a range of 0 to 300.
		MgrRenderSettings.instance.SetFog(new Color(m_gameBg.fogColor.r,m_gameBg.fogColor.g,m_gameBg.fogColor.b,1f),0f,300f);

	}
	public void TweenFogToSkyBox(float time)
	{
		fogDistance = 300;
		MgrRenderSettings.instance.SetFogLinear (new Color(m_gameBg.fogColor.r, m_gameBg.fogColor.g, m_gameBg.fogColor.b, 1.0f),0f,300f);
    	// The update callback copies the tweened fogDistance into the render settings on every
    	// step.
    	DG.Tweening.DOTween.To(() => { return fogDistance; }, x => { fogDistance = x; }, 300, time).OnUpdate(TweenUnityFogUpdate);
	}
	public void EnterReverseFog(float time)
	{
		// Kills the previous reverse tween so that two tweens cannot write fogDistance at once.
		if (fogTweener != null) {
			fogTweener.Kill ();
		}
		fogDistance = 15;
		MgrRenderSettings.instance.SetFogLinear(new Color(m_gameBg.fogColor.r, m_gameBg.fogColor.g, m_gameBg.fogColor.b, 1.0f), 0f,0f);
		// Fog end moves from 15 up to 300 over time, so the fog clears outward from the camera.
		fogTweener= DG.Tweening.DOTween.To(() => { return fogDistance; }, x => { fogDistance = x; }, 300, time).OnUpdate(TweenUnityFogUpdate);
	}
	public void SetBaclGroundColorToGround()
	{
		if(m_gameBg!=null)
		{
			m_gameBg.SetBaclGroundColorToGround();
		}

	}

	public void TweenBackGroundColor(float time)
	{
		if(m_gameBg!=null)
		{
			m_gameBg.TweenBackGroundColor(time);
		}
	}
    public void ChangeBigSkyRenderActive(bool isShowNomal=true)
    {
        if (m_gameBg != null)
        {
            m_gameBg.ChangeBigSkyRenderActive(isShowNomal);
        }
    }
    public void ShowFerverStart()
	{
		if(m_gameBg!=null)
		{
			m_gameBg.ShowFerverStart();
		}
	}
	public void ShowFerverEnd()
	{
		if(m_gameBg!=null)
		{
			m_gameBg.ShowFerverEnd();
		}
	}
	public void HideWall1()
	{
		if(m_gameBg!=null)
		{
			m_gameBg.HideWall1();
		}
	}
	private void LateUpdate()
	{
		// While the camera is not following, the player's start position is reset every frame and
		// the rig is left untouched.
		if (!shouldFollowCamera) {
			Player.sharedPlayer().basicMovement.SetStartPsition();
			return;
		}

        Apply();
    }

	public void SetRefreshBackUpPosAndAngle(){
	
		// Snapshot of the main camera's local pose. Until this runs, the getters return a zero
		// angle and the position (0, 0, 2).
		_EditorMainCamraOriginAngle=Camera.main.transform.localEulerAngles;
		_EditorMainCamraOriginPos=Camera.main.transform.localPosition;
	
	}
	public Vector3 GetEditorMainCamraOriginAngle(){
	
		return _EditorMainCamraOriginAngle;
	}
	public Vector3 GetEditorMainCamraOriginPos()
	{
	
		return _EditorMainCamraOriginPos;
	}
	private Vector3 _EditorMainCamraOriginAngle;
	private Vector3 _EditorMainCamraOriginPos= new Vector3(0, 0, 2);



}
