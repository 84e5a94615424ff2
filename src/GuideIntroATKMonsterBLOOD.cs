/*
 * Acts as a trigger for the attack guide. When the object named "PlayerNoumenon" enters, it
 * fetches the localized "Guide_Game_ATK" text. It then bans that guide from recurring and posts
 * the text in a SHOW_INTRO_AND_GUANG notification. Entries during rebirth are ignored.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// 怪物攻击血量， 引导类
/// </summary>
public class GuideIntroATKMonsterBLOOD : MonoBehaviour
{

    private void OnEnable()
    {
        // Turns the box collider back on at every activation, so the trigger can fire again while
        // the object is active.
        transform.GetComponent<BoxCollider>().enabled = true;
    }
    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.name.Equals("PlayerNoumenon"))
        {
            // While rebirthing, nothing happens: the guide is neither banned nor shown, so a later
            // entry can still trigger it.
            if(Player.sharedPlayer().rebirthManager.isRebirthing)
            {
                return;
            }

            string introstr = JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage("Guide_Game_ATK");
            JinxServiceFactory.SharedJinxServiceFactory().GetNewbieGuideService().BanGuideOccurrence((int)(NewbieGuideType.NEWBIEGUIDE_ATK), true);
            
            Hashtable dataHashtable = new Hashtable();
            // Listeners read the localized text under the "intro" key.
            dataHashtable["intro"] = introstr;
            NotificationCenter.DefaultCenter.PostNotification(this, JinXNotificationConstant.SHOW_INTRO_AND_GUANG, dataHashtable);
            
        }

    }
}
