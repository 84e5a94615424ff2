/*
 * Loads the draw-animation prefab as a child of this object on first use and refreshes it for the
 * highest reward level while a loading indicator shows. It then starts the animation with the
 * caller's callback. Hiding destroys the loaded object, so the next start loads it again.
 */
using UnityEngine;

/// <summary>
/// 开奖动画控制器
/// </summary>
public class HeiDongKaiJiangAnimaController : MonoBehaviour
{
    /// <summary>
    /// Assigned in Awake, so the most recently awakened controller becomes the global handle.
    /// </summary>
    public static HeiDongKaiJiangAnimaController ShareKaiJiangAnimaManager;
    HeiDongKaiJiangAnimaManager instance = null;


    private void Awake()
    {
        ShareKaiJiangAnimaManager = this;
    }

    public async void StartKaiJiangAnima(HeiDongRewardLevel maxLevel, System.Action startShowJiangLi)
    {
        // 展示加载中
        JinxCommonPopup.JuhuaShow();
        // Unity's bool test also treats a destroyed object as false, so a destroyed instance is
        // reloaded.
        if (!instance)
        {
            instance = await transform.AddChildEx<HeiDongKaiJiangAnimaManager>("PrimitiveObjects/BigEvent/HeiHuZi/@@HeiHuZi_KaiJiang");
        }
        await instance.RefreshKaiJiangPage(maxLevel);
        // 关闭加载中
        JinxCommonPopup.JuhuaHide();
        // Runs only after the refresh completes and the indicator closes.
        instance.StartKaiJiangAnima(startShowJiangLi);
    }

    public void HideKaiJiangAnima()
    {
        if (instance)
        {
            Destroy(instance.gameObject);
            instance = null;
        }
    }


}
