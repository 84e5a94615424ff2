/*
 * Contract for system mails keyed by int id. It can list or fetch mails, receive one or all of
 * them, and track read state and the unread count. Notification mails have separate read flags,
 * and a gift can be added by name, type and count.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public interface JinxMailService
{
    IList<SystemMail> GetSystemMails();

    SystemMail GetSystemMail(int id);

    void ReceiveAllSystemMail();

    void ReceiveSystemMail(SystemMail systemMail);

    void SetNotificationMailIsRead(int id);

    bool GetNotificationMailIsRead(int id);

    int GetSystemMailNotReadCount();

    bool GetSystemMailIsRead(int id);

    void SetSystemMailIsRead(int id);

    int GetHomeControlerSystemNotificationIsPushComplete();

    void AddMailGift(string name, string giftType, int giftCount);

}
