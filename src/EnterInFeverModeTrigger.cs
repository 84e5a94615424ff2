/*
 * Posts STARTEFEVER once when the living player's PlayerNoumenon collider enters, then deactivates
 * itself, and ResetDatas reactivates it.
 */
using UnityEngine;

public class EnterInFeverModeTrigger : PathAwareObject
{
    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.name == "PlayerNoumenon")
        {
            // A dead player's entry is ignored and leaves the trigger active.
            if (!Player.sharedPlayer().alive)
            {
                return;
            }
            NotificationCenter.DefaultCenter.PostNotification(this, JinXNotificationConstant.STARTEFEVER);
            //隐藏掉  只有第一次有用
            base.gameObject.SetActive(false);
        }
    }

    //当复活后需要把   fever进入点设置为可用    如果触发过了需要重新激活
    public override void ResetDatas()
    {
        base.gameObject.SetActive(true);

    }
}
