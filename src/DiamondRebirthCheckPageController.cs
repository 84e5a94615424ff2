/*
 * Shows a diamond-shortage page when notified with a needed count and hides it on request. Awake
 * registers for the show and hide notifications. Start caches the first child as the page root, so
 * Start must have run before a show arrives. costDiamond is static, so the last shown count is
 * shared by every instance and gates GoToBuy.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DiamondRebirthCheckPageController : MonoBehaviour
{
    public static string NEED_DIAMOND_COUNT = "NEED_DIAMOND_COUNT";
    private GameObject controller;

    static int costDiamond = 0;
    
    void Awake()
    {
        NotificationCenter.DefaultCenter.AddObserver(this, NotificationConstant.UI_DIAMOND_REBIRTH_DIAMOND_SHORTAGE_CHECK_PAGE_SHOW);
        NotificationCenter.DefaultCenter.AddObserver(this, NotificationConstant.UI_DIAMOND_REBIRTH_DIAMOND_SHORTAGE_CHECK_PAGE_HIDE);
    }

    void Start()
    {
        controller = transform.GetChild(0).gameObject;
    }

    void DiamondRebirthCheckPageShow(Notification notif)
    {
        // The cast expects the notification data to hold an int under the NEED_DIAMOND_COUNT key.
        costDiamond = (int)notif.data[NEED_DIAMOND_COUNT];
        
        // The label on the page root's first child is rewritten on every show.
        controller.transform.GetChild(0).GetComponent<UILabel>().text = "钻石不足";

        controller.SetActive(true);
    }
    
    void DiamondRebirthCheckPageHide()
    {
        controller.SetActive(false);
        // Hiding restores normal time speed and posts the resume notification.
        Time.timeScale = 1;
        NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.UI_DIAMOND_REBIRTH_PAUSE_GO_ON);
        //这里是专门处理重生诅咒接口的，因为这里取消了重生购买钻石的话需要专门关闭Loading界面
        NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.UI_LOADING_JUHUA_PANEL_HIDE);
    }

    void DiamondRebirthCheckPageHideMidashi()
    {
        // Only hides the page, with no time reset or notifications, unlike
        // DiamondRebirthCheckPageHide.
        controller.SetActive(false);
    }

    void GoToBuy()
    {
        // Does nothing until a show has stored a positive count.
        if (costDiamond <= 0) return;
        NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.UI_SDK_PAY_FAIL);
    }

    IEnumerator Pay()
    {
        // Waits one frame before clearing MyButton.isFreeze.
        yield return null;
        MyButton.isFreeze = false;
    }

}
