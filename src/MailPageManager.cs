/*
 * Builds the system-mail panel from the mail service. Start subscribes to three mail notifications
 * and caches panel objects by child index. MailPanelShow rebuilds the list before activating the
 * panel. ReceiveAllSystemMail claims and rebuilds only when a reward mail exists. Each rebuild
 * returns every current row to the object pool, then requests one pooled "SystemMail" row per mail
 * and fills it in the pool callback.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using UnityEngine;

public class MailPageManager : MonoBehaviour
{
    JinxMailService mailService;
    Vector3 initialPosition;
    float IntervalY1 = 86f;
    GameObject mailPageController;
    GameObject friendMailList;
    GameObject systemMailList;
    GameObject friendMailButton;
    GameObject systemMailButton;
    GameObject friendMailReceiver;
    GameObject systemMailReceiver;

    private void Start()
    {
        NotificationCenter.DefaultCenter.AddObserver(this, JinXNotificationConstant.JINX_UI_MAIL_ACTIVE_SHOW);
        NotificationCenter.DefaultCenter.AddObserver(this, JinXNotificationConstant.JINX_UI_MAIL_ACTIVE_HIDE);
        NotificationCenter.DefaultCenter.AddObserver(this, JinXNotificationConstant.JINX_UI_REFRESH_SYSTEM_MAIL_LIST);

        // Lookups are by position, so the prefab hierarchy must keep this order: lists at 0 and 1,
        // buttons at 2 and 3, receivers at 5 and 6. Index 4 is not read here.
        mailPageController = transform.GetChild(0).gameObject;
        friendMailList = mailPageController.transform.GetChild(0).gameObject;
        systemMailList = mailPageController.transform.GetChild(1).gameObject;
        friendMailButton = mailPageController.transform.GetChild(2).gameObject;
        systemMailButton = mailPageController.transform.GetChild(3).gameObject;
        friendMailReceiver = mailPageController.transform.GetChild(5).gameObject;
        systemMailReceiver = mailPageController.transform.GetChild(6).gameObject;
    }

    void Update()
    {

    }

    public void MailPanelShow()
    {
        RefreshSystemMails();
        mailPageController.SetActive(true);
    }

    public void MailPanelHide()
    {
        mailPageController.SetActive(false);
    }

    void RefreshSystemMails()
    {
        IList<SystemMail> systemMails = mailService.GetSystemMails();
        initialPosition = new Vector3(0,269, 0);
        //回收系统邮件列表
        if (systemMailList.transform.childCount > 0)
        {
            // Walks from the last child down, so earlier indices stay valid if returning a row
            // detaches it from the list.
            for (int i = systemMailList.transform.childCount - 1; i >= 0; i--)
            {
                ObjectPool.DefaultObjectPool.returnObjectToPool(systemMailList.transform.GetChild(i).gameObject);
            }
        }
        for (int i = 0; i < systemMails.Count; i++)
        {//动态加载邮件预设体
            // The callback takes the row index as a parameter instead of capturing i. A for loop
            // shares i across iterations, so a deferred call that captured it would see its final
            // value.
            ObjectPool.DefaultObjectPool.GetObjectFromPoolMutplie("SystemMail", (go, index) =>
            {
                GameObject item = go;
                item.name = systemMails[index].id.ToString();
                item.transform.parent = systemMailList.transform;
                // Rows stack downward 86 units apart from y = 269, so index 2 sits at 269 - 172 =
                // 97.
                item.transform.localPosition = new Vector3(initialPosition.x, initialPosition.y - index * IntervalY1, initialPosition.z);
                item.transform.localScale = Vector3.one;
                item.transform.GetChild(0).GetComponent<UILabel>().text = systemMails[index].name;
                item.transform.GetChild(2).GetComponent<UILabel>().text = systemMails[index].description;
                // Notification mails hide the reward block at child 3. Other mails show it with an
                // icon chosen by gift type and an "x" plus count label, such as x5.
                if (systemMails[index].isNotification)//非奖励邮件
                {
                    item.transform.GetChild(3).gameObject.SetActive(false);
                }
                else
                {
                    item.transform.GetChild(3).gameObject.SetActive(true);
                    // A gift type matching none of the three codes leaves the icon sprite as it
                    // was.
                    if (systemMails[index].giftType == "q000")
                    {
                        item.transform.GetChild(3).GetChild(0).GetComponent<UISprite>().spriteName = "haoyouyoujian_doublecoin";
                    }
                    else if (systemMails[index].giftType == "t009")
                    {
                        item.transform.GetChild(3).GetChild(0).GetComponent<UISprite>().spriteName = "haoyouyoujian_doublediamond";
                    }
                    else if (systemMails[index].giftType == "t010")
                    {
                        item.transform.GetChild(3).GetChild(0).GetComponent<UISprite>().spriteName = "haoyouyoujian_doublewater";
                    }
                    item.transform.GetChild(3).GetChild(1).GetComponent<UILabel>().text = "x" + systemMails[index].giftCount.ToString();
                }
            }, i);
        }

        // Resets the list's local position and panel clip offset to fixed values after every
        // rebuild.
        transform.GetChild(0).GetChild(1).localPosition = new Vector3(-2, 6, -300);
        transform.GetChild(0).GetChild(1).GetComponent<UIPanel>().clipOffset = new Vector2(0,-160.7f);
    }
    public void systemMailsShow()
    {
    }
    public void ReceiveAllSystemMail()
    {
        IList<SystemMail> systemMails = mailService.GetSystemMails();
        bool NoGiftMail = true;
        for (int i = 0; i < systemMails.Count; i++)
        {
            // One non-notification mail is enough to proceed. A list of only notifications, or an
            // empty list, returns without calling the service.
            if (!systemMails[i].isNotification)//非奖励邮件
            {
                NoGiftMail = false;
            }
        }
        if (NoGiftMail)
        {
            return;
        }

        mailService.ReceiveAllSystemMail();
        RefreshSystemMails();
    }
}
