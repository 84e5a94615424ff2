/*
 * When the object named PlayerNoumenon enters this trigger, it turns off its own BoxCollider and
 * bans newbie guide 10012 through the guide service.
 */
using UnityEngine;

public class ReachFirstRoadTrigger : MonoBehaviour
{
    /// <summary>
    /// Turning the collider back on here lets the trigger fire again after the object is disabled
    /// and re-enabled.
    /// </summary>
    private void OnEnable()
    {
        transform.GetComponent<BoxCollider>().enabled = true;
    }

    private void OnTriggerEnter(Collider other)
    {
        if(other.gameObject.name == "PlayerNoumenon"){
            transform.GetComponent<BoxCollider>().enabled = false;
            
            JinxServiceFactory.SharedJinxServiceFactory().GetNewbieGuideService().BanGuideOccurrence(10012, true);
        }
    }
}
