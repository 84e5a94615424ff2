/*
 * Re-enables its box collider on every activation, and when the collider named PlayerNoumenon
 * enters, posts SHOW_INTRO_AND_GUANG with the localized Guide_Game_Checkpoint_RECOVERE_HP text
 * stored under the key intro.
 */
using System.Collections;
using UnityEngine;

public class VwIntroCheckPointAddBloodTriggerGuide : MonoBehaviour
{

    void OnEnable()
    {

        gameObject.transform.GetComponent<BoxCollider>().enabled = true;
    }


    void OnTriggerEnter(Collider other)
    {
        if (other.name == "PlayerNoumenon")
        {
            string introKey = JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage("Guide_Game_Checkpoint_RECOVERE_HP");
            Hashtable ht = new Hashtable();
            ht["intro"] = introKey;
            NotificationCenter.DefaultCenter.PostNotification(this, JinXNotificationConstant.SHOW_INTRO_AND_GUANG, ht);
        }
    }
}
