/*
 * Turns on the serialized countdown and starts it toward endTime with a timeout callback; without
 * an assigned countdown it does nothing.
 */
using UnityEngine;
using BrireRel;

public class HolidayLeiChongBannerUIViewBase : UIJinDuTiaoView
{
    [SerializeField]
    DaoJishiTool DaoJishi;
    public void SetDaoJiShi(System.DateTime endTime, System.Action onTimeOut)
    {
        if (DaoJishi != null)
        {
            DaoJishi.enabled = true;
            DaoJishi.StartRefreshDaoJiShi(endTime, onTimeOut);
            DaoJishi.gameObject.SetActive(true);
        }
    }
}
