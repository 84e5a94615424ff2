/*
 * Calls JavaZhengDong.ZhengDong with the serialized type each time the object is enabled.
 */
using UnityEngine;

public class ZhenDongTool : MonoBehaviour
{
    [SerializeField]
    private ZhengDongType curZhengDongType;
    private void OnEnable()
    {
        JavaZhengDong.ZhengDong(curZhengDongType);
    }
}
