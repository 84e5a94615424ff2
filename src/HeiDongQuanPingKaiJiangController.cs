/*
 * Loads the full-screen draw prefab once as a child of this object, then passes it the reward data
 * and the finish callback. Hiding removes the reward model and destroys the loaded object. Awake
 * publishes this controller through a static handle.
 */
using UnityEngine;

/// <summary>
/// 全屏开奖
/// </summary>
public class HeiDongQuanPingKaiJiangController : MonoBehaviour
{
    public static HeiDongQuanPingKaiJiangController ShareManager;

    HeiDongQuanPingKaiJiangManager instance;

    private void Awake()
    {
        ShareManager = this;
    }

    public async void StartQuanPingKaiJiang(HeiDongKaiJiangRewardData data, System.Action onFinishDongHua)
    {
        // The loading indicator appears only while the prefab is being loaded, not on later calls.
        if (!instance)
        {
            // 展示加载中
            JinxCommonPopup.JuhuaShow();
            instance = await transform.AddChildEx<HeiDongQuanPingKaiJiangManager>("PrimitiveObjects/BigEvent/HeiHuZi/@@HeiHuZiSuperJiang");
            JinxCommonPopup.JuhuaHide();
        }
        instance.StartQuanPingKaiJiang(data, onFinishDongHua);
    }

    public void HideQuanPingKaiJiang()
    {
        if (instance)
        {
            // Clears the reward model before its owner is destroyed.
            instance.RemoveRewardModel();
            Destroy(instance.gameObject);
            instance = null;
        }
    }
}
