/*
 * Turns a touch on a UI object into a named message sent to a target object, with click-on-press,
 * click-on-release and long-press repeat modes. Each frame, Update checks the shared freeze flags
 * and any dragging scroll view, then TouchFunc reads the first touch and routes its phase to
 * ClickDown, ChangAn or ClickUp. A press counts only when this object is the UI camera's selected
 * object, and a release clicks only within PublicMaxTouchMoveDis of the press point.
 * DoMyButtonEvent plays a click sound and sends onClickName to the target when the network is
 * reachable; otherwise it may show a network popup.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;



public class MyButton : MonoBehaviour
{
	[HideInInspector]
	public GameObject target;
	[HideInInspector]
	public string onClickName;
	[HideInInspector]
	public GameObject pressed;
	[HideInInspector]
	public GameObject unPressed;

	/// <summary>
	/// Static, so one setting affects every button; buttons with skipFreeze or
	/// SetOutisFreezyControl(true) still respond.
	/// </summary>
	public static bool isGuideFreeze;

	[TextArea(2,10)][HideInInspector]
	public string param_String;
	[HideInInspector]
	public int param_Int;
	[HideInInspector]
	public float param_Float;

	[HideInInspector]
	public bool param_Bool;


	[HideInInspector]
	[SerializeField]
	private bool skipFreeze;
	
	private bool isTouching;

	/// <summary>
	/// Static like isGuideFreeze. While it is true, every button without skipFreeze ignores
	/// touches, including those freed by SetOutisFreezyControl.
	/// </summary>
	public static bool isFreeze
	{
		get {
			return _isFreeze;
		}
		set {
			_isFreeze=value;
		}
	}
	
	private AudioService mAudioService {
		get {
			return JinxServiceFactory.SharedJinxServiceFactory().GetAudioService ();
		}

	}

	

	private static bool _isFreeze=false;
	/// <summary>
	/// Null while no press is in progress on this button; ClickUp and ChangAn both require it to be
	/// set.
	/// </summary>
	private Vector3? StartTouchPosition;

	private bool OutisFreeze=false;
    
	IMyButtonStrategyService iMyButtonStrategyService;

	//角色按下后的一些参数
	private bool isStartTween=false;
	/// <summary>
	/// Optional scale tween on the same object. It is pulsed during long-press repeats and enabled
	/// or disabled together with the button.
	/// </summary>
	private IUIButtonTween CurButtonScale;
	
	
	
	protected virtual void Awake ()
	{
		// When there is no strategy service and no target is assigned, messages go to this object
		// itself.
		iMyButtonStrategyService = JinxServiceFactory.SharedJinxServiceFactory ().GetButtonStrategyService ();
		CurButtonScale = GetComponent<IUIButtonTween> ();
		if (iMyButtonStrategyService == null && target == null) {
			target = gameObject;		
		}
		// Buttons with no message name and no picture swap return here, which skips the long-press
		// reset and the Awake collider check.
		if (onClickName.Length == 0 && NotChangePicture) {
			return;
		}

		CurChangAnLeiJiTimes = 0;
		isStartTween = false;
		if (CheckTriggerSizeOnEnable == CheckTriggerType.OnAwake)
		{
			CheckBoxCollider();
		}
	}

   

    void Update()
    {
		if (!skipFreeze) {
			if (isGuideFreeze && !OutisFreeze) {
				if (gameObject.name == "8_CloseIntro") {
					Debug.Log("isGuideFreeze===" + isGuideFreeze);
					Debug.Log("OutisFreeze===" + OutisFreeze);
				}
				return;
			}
			if (_isFreeze) {
				if (gameObject.name == "8_CloseIntro") {
					Debug.Log("_isFreeze===" + _isFreeze);
				}
				return;
			}
		}

		// Clearing isTouching when a scroll view drags means the later release sends no click.
		if (isTouching && IsScrollViewDragging())
		{
			isTouching = false;
			return;
		}

        TouchFunc();
    }

	/// <summary>
	/// 判断是否有滑动列表正在拖动
	/// </summary>
	/// <returns><c>true</c>, if any active scroll view is dragging, <c>false</c> otherwise.</returns>
	
	private bool IsScrollViewDragging()
	{
		foreach(UIScrollView scrollView in ScrollViewContainer.scrollViews)
		{
			if (scrollView != null && scrollView.isDragging && scrollView.transform.gameObject.activeSelf)
			{
				return true;
			}
		}
		return false;
	}
	private void TouchFunc()
	{
		// Only the first touch is read, so a second finger cannot press this button.
		if (Input.touchCount > 0)
		{
			Touch touch = Input.GetTouch(0);		
			switch (touch.phase)
			{
			case TouchPhase.Began:
				ClickDown(touch.position);
				break;
			
			// Stationary and Moved both advance the long-press counters, once per frame.
			case TouchPhase.Stationary:
			case TouchPhase.Moved:
				//移动
				if (CurMyButtonType== MyButtonClickType.ChangAn||CurMyButtonType== MyButtonClickType.ChangAnAndClick_Down||CurMyButtonType== MyButtonClickType.ChangAnAndClick_Up)
				{
					ChangAn(touch.position);
				}
				break;
			
			case TouchPhase.Canceled:
			case TouchPhase.Ended:
				ClickUp(touch.position);
				break;
		}
		}
	}

	    
	private void ButtonUpEeffect()
	{
		if (pressed != null && unPressed != null && !NotChangePicture)
		{
			pressed.SetActive(false);
			unPressed.SetActive(true);
		}
	}
	private void ButtonDownEeffect()
	{
		if (pressed != null && unPressed != null && !NotChangePicture)
		{
			pressed.SetActive(true);
			unPressed.SetActive(false);
		}
	}
	private void ClickDown(Vector3 ClickPos)
	{
		// Requiring the selected object to be this one means a touch that starts on another object
		// never arms this button.
		if (this.gameObject == UICamera.selectedObject)
		{
			isTouching= true;
			
			StartTouchPosition=ClickPos;
			if (CanShowClickEffect) {
				
				iMyButtonStrategyService.ShowClicleEffect (ClickPos);
			}
			ButtonDownEeffect();
			// Press-fired types send the message here; release types wait for ClickUp.
			if (CurMyButtonType == MyButtonClickType.Click_Down || CurMyButtonType == MyButtonClickType.ChangAnAndClick_Down)
			{
				DoMyButtonEvent();
			}
		}
	}
	private void ClickUp(Vector3 ClickPos)
	{
		
		if (this.gameObject == UICamera.selectedObject&& isTouching&&StartTouchPosition!=null)
		{
			// With ChangAnAndClick_Up, a release after the long-press repeats have started does
			// not also send a click.
			if (  Vector3.Distance((Vector3) StartTouchPosition,ClickPos)<=PublicMaxTouchMoveDis
				&& (CurMyButtonType == MyButtonClickType.Click_Up || (CurMyButtonType == MyButtonClickType.ChangAnAndClick_Up && !isStartTween)))
			{			
				DoMyButtonEvent();
			}
			
		}
		// This reset does not check the selected object, so a release elsewhere still restores the
		// images and clears the long-press counters.
		if (isTouching)
		{
			isTouching= false;
			//恢复背景图片				
			StartTouchPosition=null;
			
			ButtonUpEeffect();
			//如果是长按类型的需要重置长按状态
			CanCelChangAn();
		}
	}
	private void DoMyButtonEvent()
	{
		// Offline presses send nothing; only the SC_Home and SC_Game scenes then show the network
		// check popup.
		if (Application.internetReachability != NetworkReachability.NotReachable)
		{
			if (PlayAudioOnClick) {
				// The click sound plays only when either player singleton exists.
				if (Player.sharedPlayer()!=null||UiPlayer.sharedPlayer()!=null) {
					mAudioService.PlayYinXiao ("SFX_Banner",1f);
				}
				
			}
			SendMessage();    
		} else if (UnityEngine.SceneManagement.SceneManager.GetActiveScene().name=="SC_Home"||	UnityEngine.SceneManagement.SceneManager.GetActiveScene().name=="SC_Game")
		{
			JinxCommonPopup.jinxCommonPopupInstance.ShowSimplePopupCheckNetwork();
			
		}
	}
	/// <summary>
	/// 长按的相关处理
	/// </summary>
    /// <param name="AnPos"></param>
	private void ChangAn(Vector3 AnPos)
	{
		if (this.gameObject== UICamera.selectedObject&& isTouching&&StartTouchPosition!=null)
		{
			if (Vector3.Distance ((Vector3)StartTouchPosition, AnPos) <= PublicMaxTouchMoveDis) {
				// Counts are in frames. With the defaults and the interval tween off, frames 1 to
				// 20 only count up. Frame 21 starts the scale tween, and with ChangAnCDJianGeZhen
				// at 5, frame 25 sends the first repeat, then every fifth frame after that.
				if (CurLeiJiDelayTimes >= DelayStartChangAnZheng) {
					//长按持续一定时间后开始加速度递加
					if (!isStartTween) {
						isStartTween = true; 
						DoTweenChangAnJianGe ();

					}
					// The scale tween grows at the start of each repeat cycle and shrinks back
					// when the message fires.
					if (CurChangAnLeiJiTimes == 0) {
                           if (CurButtonScale != null) {
						    CurButtonScale.StartTweenScale(true);
                        }
					}
					
					CurChangAnLeiJiTimes++;
					if (CurChangAnLeiJiTimes >= ChangAnCDJianGeZhen) {

                          if (CurButtonScale != null) {
						      CurButtonScale.StartTweenScale(false);
                          }
						

						CurChangAnLeiJiTimes = 0;
						DoMyButtonEvent ();
					}
				} else {
					CurLeiJiDelayTimes++;
				}

			} else {
				//取消长按状态
				CanCelChangAn ();
			}
		}

	}
	[HideInInspector]
	public bool NotChangePicture=true;	//不允许换图，默认为不换图
	[HideInInspector]
	public float PublicMaxTouchMoveDis = 50f;	//按下后允许移动的最大距离

	[HideInInspector]
	public bool CanShowClickEffect=true;	//按下粒子效果默认为显示点击效果
	[HideInInspector][SerializeField]
	private MyButtonClickType CurMyButtonType=MyButtonClickType.Click_Up;	
	


    #region  按钮长按


    //长按的时候的开始参数
    [HideInInspector][SerializeField]
	private float TweenSlowMaxJianGe=20f;


	[HideInInspector][SerializeField]
	private float TweenSlowNormalJianGe=5f;

	[HideInInspector][SerializeField]
	private float TweenSlowJianGeNeedTime=0.5f;

	/// <summary>
	/// Frame interval between long-press repeats, compared against a frame counter. It is a float,
	/// which DoTweenChangAnJianGe animates.
	/// </summary>
	private float ChangAnCDJianGeZhen=5f;

	[HideInInspector][SerializeField]
	private float DelayStartChangAnZheng=20;	//defult is 20 zheng
	private float CurChangAnLeiJiTimes=0;
	private float CurLeiJiDelayTimes=0;

	
	private DG.Tweening.Tweener simplePopupTweenJianGe=null;
	[HideInInspector][SerializeField]
	private bool isNeedTweenChangAnJianGe=false;
	
	private void DoTweenChangAnJianGe()
	{
		// When enabled, the interval starts at TweenSlowMaxJianGe frames and eases linearly to
		// TweenSlowNormalJianGe over TweenSlowJianGeNeedTime times Time.timeScale, so with the
		// defaults 20 goes to 5 over half a second and repeats speed up.
		if (isNeedTweenChangAnJianGe) {
			
		
		ChangAnCDJianGeZhen=TweenSlowMaxJianGe;
		 simplePopupTweenJianGe=	DG.Tweening.DOTween.To(()=>ChangAnCDJianGeZhen, x=> ChangAnCDJianGeZhen= x, TweenSlowNormalJianGe, TweenSlowJianGeNeedTime*Time.timeScale).SetEase(DG.Tweening.Ease.Linear);
		  
		}
			
	}
	
	private void CanCelChangAn()
	{
		// Kill(false) stops the tween without completing it, leaving the interval at whatever
		// value it had reached.
		isStartTween=false;
		if (simplePopupTweenJianGe !=null) {
			simplePopupTweenJianGe.Kill(false);
			simplePopupTweenJianGe=null;
		}
		CurLeiJiDelayTimes=0;
		
		CurChangAnLeiJiTimes=0;
	}
    #endregion



    [HideInInspector][SerializeField]
	private bool PlayAudioOnClick=true;
    /// <summary>
    /// Chooses when CheckBoxCollider resizes the collider: never, on every enable, or once in
    /// Awake.
    /// </summary>
    private enum CheckTriggerType
    {
       None,
       OnEnable,
       OnAwake
    }
    public enum MyButtonClickType
    {
       ChangAn,
       Click_Up,
       Click_Down,
       ChangAnAndClick_Down,
       ChangAnAndClick_Up
    }
    [HideInInspector]
    [SerializeField]
    private CheckTriggerType CheckTriggerSizeOnEnable = CheckTriggerType.None;
    private void OnEnable()
    {
        if (CheckTriggerSizeOnEnable == CheckTriggerType.OnEnable)
        {
            CheckBoxCollider();
        }
    }
	public virtual void  SendMessage()
	{
		// RequireReceiver makes Unity log an error when no component on the target has a method
		// named onClickName.
		if(CheckMessage())
		{
			target.SendMessage(onClickName, this, SendMessageOptions.RequireReceiver);
        }
	}
	private bool CheckMessage()
	{
		// A missing or inactive target, or an empty name, drops the message without any log.
		if(target == null) return false;
		
		if (!target.activeInHierarchy) return false;
		if (string.IsNullOrEmpty(onClickName))return false;
		return true;
	}

	public void SetOutisFreezyControl(bool isOut)
	{
		OutisFreeze=isOut;
	}

	/// <summary>
	/// Disabling stops Update, so touches are ignored, and the scale tween component is switched
	/// along with it.
	/// </summary>
	public void EnableButton(bool _enable)
	{
		enabled = _enable;
		Behaviour tweenBehaviour = CurButtonScale as Behaviour;
		if (tweenBehaviour != null)
		{
			tweenBehaviour.enabled = _enable;
		}
	}

	private void Record(int index)
	{
		IDictionary<string, string> eventParams = new Dictionary<string, string>();
		eventParams.Add("GUIDE_FINISH_INDEX", index.ToString());
		FlurryAgent.logEvent("GUIDE_FINISH_INDEX", eventParams, false);
	}
	
    /// <summary>
    /// 相当于检查boxCollider是否设成跟容器一样大
    /// </summary>
    public void CheckBoxCollider()
    {
        // Sizes and centres the collider from the measurement of the child widgets, flattening
        // depth to zero; it does nothing when no collider is assigned.
        if (boxCollider != null)
        {
            Dictionary<Vec3Type,Vector3>  vecData= NGUIMathTool.S_GetTraChildsWidgetCenterLocalPos(transform);
            boxCollider.size = new Vector3(vecData[Vec3Type.Size].x, vecData[Vec3Type.Size].y, 0);
            boxCollider.center = new Vector3(vecData[Vec3Type.Position].x, vecData[Vec3Type.Position].y, 0);
           

        }
    }

	[HideInInspector]
	public BoxCollider boxCollider;
}
