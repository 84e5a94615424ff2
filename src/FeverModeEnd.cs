/*
 * While the player is alive, the PlayerNoumenon collider entering posts END_FEVER_MODE; the
 * trigger stays active afterwards.
 */
using UnityEngine;

public class FeverModeEnd : MonoBehaviour
{
    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.name == "PlayerNoumenon")
        {
            if (!Player.sharedPlayer().alive)
            {
                return;
            }
            NotificationCenter.DefaultCenter.PostNotification(this, JinXNotificationConstant.END_FEVER_MODE);
        }
    }
}
