/*
 * Shows or hides a limited-time tip. When shown, it starts a countdown to the HuoDong service's
 * EndActiveTime on either the Chinese or the other-language countdown, chosen by
 * GameLanguageIP.isCN.
 */
using UnityEngine;

public class BlindBoxXianDingModelTipsUIView : MonoBehaviour
{
    [SerializeField] DaoJishiTool daoJiShiCn;
    [SerializeField] DaoJishiTool daoJiShiEn;

    public void ShowTips(bool show)
    {
        this.gameObject.SetActive(show);
        // Hiding only deactivates this object and leaves the countdown components as they were.
        if (show)
        {
            if (GameLanguageIP.isCN)
            {
                daoJiShiCn.enabled = true;
                daoJiShiCn.StartRefreshDaoJiShi(JinxServiceFactory.SharedJinxServiceFactory().GetHuoDongService().EndActiveTime());
                daoJiShiCn.gameObject.SetActive(true);
            }
            else
            {
                daoJiShiEn.enabled = true;
                daoJiShiEn.StartRefreshDaoJiShi(JinxServiceFactory.SharedJinxServiceFactory().GetHuoDongService().EndActiveTime());
                daoJiShiEn.gameObject.SetActive(true);
            }
        }
    }
}
