/*
 * When the player's collider enters this trigger, posts the localized hurt-guide text in a
 * notification for the intro display.
 */
using Newtonsoft.Json;
using UnityEngine;

public class VwIntroHurtTriggerGuide : MonoBehaviour
{
    void OnEnable()
    {
        // Re-enables the trigger collider each time the object is enabled.
        transform.GetComponent<BoxCollider>().enabled = true;
    }
    void OnTriggerEnter(Collider other)
    {
        if (other.name == "PlayerNoumenon")
        {
            var quaviRiaDataService = JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService();

            var intro = quaviRiaDataService.GetLanguage("Guide_Game_Hurt");

            // 创建一个 Hashtable 对象
            var userInfo = new System.Collections.Hashtable();
            userInfo["intro"] = intro;

            NotificationCenter.DefaultCenter.PostNotification(this,JinXNotificationConstant.SHOW_INTRO_AND_GUANG,userInfo);
        }
    }
}
