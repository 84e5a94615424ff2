using UnityEngine;

/// <summary>
/// 反转法线
/// 挂载在 shader外挂的外颗粒
/// </summary>
public class FanZhunFaXian : MonoBehaviour
{
    private void Awake()
    {
        FanZhunFaXianManager.FanZhuanFaXian(this.gameObject);
    }
}
