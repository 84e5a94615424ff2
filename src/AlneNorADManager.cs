/*
 * Routes Android back-button and permission replies from a native bridge into game callbacks.
 * Commands go out through EU_Bridge.SendAndCall with onResultAndQX as the reply handler. That
 * handler parses a JSON string nested in the data field and dispatches on its cmd. Static flags
 * set by the game decide whether a back press is ignored, answered with a popup, or passed to the
 * handler from SetonClickAndBackBth.
 */
using UnityEngine;
using LitJson;

public class AlneNorADManager : MonoBehaviour
{

    private static System.Action onClickAndBackBthEvent;
    public static System.Action beforeOnClickAndBackBthEvent;

    /// <summary>
    /// 初始化完成回调
    /// </summary>
    public static System.Action IniteEndEvent;

    //平台类名
    static string _clazz = "com.zalrofen.jinx.qx.SDKPlgQX";

    private const string CMD_AndBackBth = "qx_back";
    private const string CMD_permission = "qx_permission";

    //后台是否冻结按键
    public static bool FreezyAndBackBth = false;

    public static event System.Action AskPermissionSuccessEvent;
    public static event System.Action AskPermissionFailEvent;

    /// <summary>
    /// 判断当前是否在游戏中
    /// </summary>
    public static bool isGameForGM = false;
    //判断当前是否在开宝箱界面
    public static bool isOpenChest = false;
    //当前是否设置显示奖励乘3
    public static bool isShowMultiplier = false;
    //当前是否在 教程中
    public static bool isInGuide;
    // 当前是否在特殊页面 例如： 任务页面  与  每日累计充值页面
    public static bool isInSpecailPage;
    
    public static event System.Action CanShowNotShownHideEvent;

    /// <summary>
    /// Runs once before first use of the type and creates one persistent GameObject with this
    /// component unless one already exists; a UnityException from FindObjectOfType only logs a
    /// warning.
    /// </summary>
    static AlneNorADManager()
    {
        System.Type tp = typeof(AlneNorADManager);
        try
        {
            if (FindObjectOfType(tp) as MonoBehaviour)
                return;
            GameObject gameObject = new GameObject(tp.ToString());
            gameObject.AddComponent(tp);
            DontDestroyOnLoad(gameObject);
        }
        catch (UnityException)
        {
            Debug.LogWarning("It looks like you have the " + tp + " on a GameObject in your scene. " + "Please remove the script from your scene.");
        }
    }

    /// <summary>
    /// Example: an outer object whose data string is {"cmd":"qx_back","state":1} reaches
    /// onClickAndBackBth unless FreezyAndBackBth is set, and a permission reply with str_perm "0"
    /// counts as granted. If either parse fails, the method returns silently.
    /// </summary>
    public static void onResultAndQX(string data)
    {
        JsonData jsdata = null;
        try
        {
            jsdata = LitJson.JsonMapper.ToObject(data);
        }
        catch
        {

        }

        if (jsdata == null)
        {
            return;
        }

        JsonData substr = null;
        try
        {
            substr = LitJson.JsonMapper.ToObject(jsdata["data"].ToString());
        }
        catch
        {

        }

        if (substr == null)
        {
            return;
        }

        string cmd = substr["cmd"].ToString();
		if (cmd == CMD_AndBackBth)
		{
			if ("1".Equals(substr["state"].ToString()))
			{
                if (FreezyAndBackBth)
                {
                    return;
                }

                onClickAndBackBth();
            }
		}else if (cmd == CMD_permission)
		{
			if ("0".Equals(substr["str_perm"].ToString()))
			{
                AskPermissionSuccess();
            }
			else
			{
                AskPermissionFail();
            }
		}

    }

	public static bool isCameraPermission()
	{
        string permission = "android.permission.CAMERA";
        string permissionTitle = "Doris的重要提示";
        string permissionMsg = "请允许开启您的相机权限哦，可以和Doris合影哦！";
        string permissionConfirm = "确定";

        // Synchronous bridge call that passes the camera permission name with a prompt title,
        // message and button text, and returns the platform's bool.
        bool isPermission = EUP_JavaBridge.instance.call<bool>(_clazz, "isPermission", permission, permissionTitle, permissionMsg, permissionConfirm);
        return isPermission;
	}

	/// <summary>
	/// Parks the current back handler in beforeOnClickAndBackBthEvent, leaves no handler active,
	/// and tells the platform the game scene has ended.
	/// </summary>
	public static void SetAndBackBthQuitGame()
	{
        beforeOnClickAndBackBthEvent = onClickAndBackBthEvent;
        onClickAndBackBthEvent = null;

        SetisGame(false);

	}

    public static void SetisGame(bool isGame)
    {
        isGameForGM = isGame;
        EU_Bridge.SendAndCall(string.Format("{{\"cmd\":\"is_game_scene\",\"is_game\":{0}}}", isGame), onResultAndQX, _clazz);
    }

    public static void SetisOpenChest(bool _isOpenChset)
    {
        isOpenChest = _isOpenChset;
    }

    //这个标记是为了在 用户首次下载 新手指引环节返回时 做出提示作用
    public static void SetIsInGuide(bool _isInGuide)
    {
        isInGuide = _isInGuide;
    }
    public static void SetIsInSpecailPage(bool _isInSpecailPage)
    {
        isInSpecailPage = _isInSpecailPage;
    }

	/// <summary>
	/// Marks the game scene active and parks the old handler, then leaves ClickFun as the only
	/// handler because the field is nulled before +=.
	/// </summary>
	public static void SetonClickAndBackBth(System.Action ClickFun)
	{
        SetisGame(true);
        beforeOnClickAndBackBthEvent = onClickAndBackBthEvent;
        onClickAndBackBthEvent = null;

        onClickAndBackBthEvent += ClickFun;
    }

    /// <summary>
    /// Order matters: the multiplier flag swallows the press, guide, special-page and chest states
    /// show the common popup, and only otherwise does the registered handler run.
    /// </summary>
    public static void onClickAndBackBth()
    {
        if (isShowMultiplier)
        {
            return;
        }
        if (isInGuide || isInSpecailPage)
        {
            JinxCommonPopup.jinxCommonPopupInstance.ShowAndroidFanHuiBthContUse();
            return;
        }
        if (isOpenChest)
        {
            JinxCommonPopup.jinxCommonPopupInstance.ShowAndroidFanHuiBthContUse();
            return;
        }

        if (onClickAndBackBthEvent != null)
            onClickAndBackBthEvent();

    }

    public static string GetIPCountryFormAlneNorSDK()
    {
        return GameGate.GetCountryFromSystem();
    }

    /// <summary>
    /// One-shot: runs every success subscriber, then drops them; fail subscribers are left
    /// untouched, and AskPermissionFail mirrors this.
    /// </summary>
    public static void AskPermissionSuccess()
    {
        if (AskPermissionSuccessEvent != null)
        {
            AskPermissionSuccessEvent();
            AskPermissionSuccessEvent = null;
        }
    }

    public static void AskPermissionFail()
    {
        if (AskPermissionFailEvent != null)
        {
            AskPermissionFailEvent();
            AskPermissionFailEvent = null;
        }
    }

}
