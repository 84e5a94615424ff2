/*
 * Requests Android runtime permissions through the platform bridge and reports the result to
 * one-shot static listeners. AskReadPhotoPermission sends a JSON command with prompt and refusal
 * texts. The reply arrives in onResultAndQX, which unwraps a JSON string nested in the data field
 * and fires the success or fail listeners for the permission command.
 */
using UnityEngine;
using LitJson;

public class AlnenorPermission : MonoBehaviour
{
    public static bool isDebug = false;
    static string _clazz = "com.slash.girl.redfish.SDKPlgPermissionFun";

    //所有请求权限在这里
    private const string CMD_permission = "qx_permission";

    public AlnenorPermission()
    {
    }

    #region ***********Public Static Function


    /// <summary>
    /// Writes only when isDebug is true and msg is not null.
    /// </summary>
    public static void Log(System.Object msg)
    {
        if (null == msg || !isDebug)
            return;
        Debug.Log("== Oppo.SDKOppo==" + msg);
    }

    public static event System.Action AskPermissionSuccessEvent;
    public static event System.Action AskPermissionFailEvent;



    #region  Android 传值回调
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
        bool isSuccess = false;

        // Success is read from the outer reply's code field, which must equal "success"; the
        // nested data only supplies cmd.
        if ("success".Equals(jsdata["code"].ToString()))
        {
            isSuccess = true;
        }
		

        if (cmd == CMD_permission)
        {
            if (isSuccess)
            {
                AskPermissionSuccess();
            }
            else
            {
                AskPermissionFail();
            }
        }
    }

    /// <summary>
    /// 询问读取相册权限
    /// </summary>
    public static void AskReadPhotoPermission()
    {
        string permission = "android.permission.READ_EXTERNAL_STORAGE";
        string permissionTitle = "Doris的重要提示";
        string permissionMsg = "请允许开启您的相册读取权限哦，便于您反馈客服问题";
        string refusePermissionTitle = "警告";
        string refusePermissionMsg = "1";//编辑器打开这个权限会有一个权限你没开启...用这个1作为尝试再次打开的标记
        string premissionConfirm = "确定";
        string premissionCancel = "取消";

        // All values are placed into the JSON text by string.Format without escaping, so they must
        // contain no quotes or backslashes.
        EU_Bridge.SendAndCall(string.Format("{{\"cmd\":\"{0}\",\"Permission\":\"{1}\",\"RequestPermissionTitle\":\"{2}\",\"RequestPermissionInfo\":\"{3}\",\"RefusePermissionTitle\":\"{4}\",\"RefusePermissionInfo\":\"{5}\",\"strConfirmBtn\":\"{6}\",\"strCancelBtn\":\"{7}\"}}", CMD_permission, permission, permissionTitle, permissionMsg, refusePermissionTitle, refusePermissionMsg, premissionConfirm, premissionCancel), onResultAndQX, _clazz);
    }



    /// <summary>
    /// Each listener runs once and is then removed; fail listeners stay registered after a success,
    /// and the reverse.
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

    #endregion
    #endregion
}
