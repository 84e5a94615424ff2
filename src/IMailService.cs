/*
 * Mail contract covering system mail listing, lookup by int id, gift receiving, and read state.
 * Read state is kept by two separate pairs keyed by int id, the Notification pair and the System
 * pair. AddMailGift takes a name, a gift type and a count.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Collections;
using Newtonsoft.Json;


public interface IMailService
{

    //获取系统邮件列表
    IList<SystemMail> GetSystemMails();

    //删除所有的好友邮件
    void RemoveAllFriendMail();

    //获取邮件的详情
    SystemMail GetSystemMail(int id);

    //领取所有的邮件礼物
    void ReceiveAllSystemMail();

    //领取邮件礼物
    void ReceiveSystemMail( SystemMail systemMail);

    //设置某个邮件为已读
    void SetNotificationMailIsRead(int id);

    //某个邮件是否已读
    bool GetNotificationMailIsRead(int id);

    //获取还没有读的系统邮件个数
    int GetSystemMailNotReadCount();

   

    /// <summary>
    /// This flag is separate from the Notification read flag, and SetSystemMailIsRead below is its
    /// setter.
    /// </summary>
    bool GetSystemMailIsRead(int id);

    void SetSystemMailIsRead(int id);

    int GetHomeControlerSystemNotificationIsPushComplete();

    void AddMailGift(string name, string giftType, int giftCount);

}
