/*
 * On start, scales its own object to 0.82 on the two listed iPhone models or on any screen at
 * least twice as tall as it is wide. Otherwise the scale is left as it is.
 */
using UnityEngine;

public class JinxCameraScale_game : MonoBehaviour
{
    /// <summary>
    /// 摄像头缩放
    /// </summary>
    void Start()
    {
        if (SystemInfo.deviceModel == "iPhone10,3" || SystemInfo.deviceModel == "iPhone10,6" || ((float)Screen.height / (float)Screen.width >= 2))
        {   
            this.transform.localScale = new Vector3(0.82f, 0.82f, 0.82f);
        }
    }

    void OnEnble()
    {   
    }
}
