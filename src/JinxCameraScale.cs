/*
 * On start, shrinks its first child by a factor chosen from the device's resolution type. It also
 * publishes the scene objects named "camclip" and "parCamera" through static fields so other code
 * can reach them.
 */
using UnityEngine;

public class JinxCameraScale : MonoBehaviour
{
    /// <summary>
    /// camclip对象
    /// </summary>
    public static GameObject Camclip;

    /// <summary>
    /// parCamera对象
    /// </summary>
    public static GameObject parCamera;

    /// <summary>
    /// 根据不同机型赋值
    /// </summary>
    public static float CameraSuoFang
    {
        // Each listed resolution type from GameGate maps to a fixed uniform scale, and any other
        // type returns 1, which leaves the size unchanged.
        get
        {
            if (GameGate.sharedInstance.GetResolutionType == ResolutionType.Samsun)
            {
                return 0.87f;
            }
            else if (GameGate.sharedInstance.GetResolutionType == ResolutionType.iPX)
            {
                return 0.82f;
            }
            else if (GameGate.sharedInstance.GetResolutionType == ResolutionType.iPadPro)
            {
                return 0.94f;
            }
            else if (GameGate.sharedInstance.GetResolutionType == ResolutionType.SonyXperia1)
            {
                return 0.76f;
            }
            else if (GameGate.sharedInstance.GetResolutionType == ResolutionType.HuaWei)
            {
                return 0.89f;
            }
            else if (GameGate.sharedInstance.GetResolutionType == ResolutionType.SBSamsun)
            {
                return 0.73f;
            }
            else
            {
                return 1f;
            }
        }
    }

    void Start()
    {
        // GameObject.Find returns null when no active object has that name. These statics are
        // overwritten by whichever instance starts last.
        Camclip = GameObject.Find("camclip");
        parCamera = GameObject.Find("parCamera");
        // The same factor goes on all three axes, so proportions are kept. For example, iPX gives
        // 0.82, and the child shows at 82% of its size.
        this.transform.GetChild(0).localScale = new Vector3(CameraSuoFang, CameraSuoFang, CameraSuoFang);
    }
}
