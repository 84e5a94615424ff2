/*
 * Marks the shared player as inside a checkpoint while the collider named PlayerNoumenon overlaps
 * this trigger. Entry sets the flag only after guide step 8 has occurred, but exit always clears
 * it.
 */
using System;
using UnityEngine;

public class CheckPointLimitEntryFever : MonoBehaviour
{

    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.name == "PlayerNoumenon")
        {
            if (JinxServiceFactory.SharedJinxServiceFactory().GetNewbieGuideService().IsGuideOccured(8))
            {
                Player.sharedPlayer().SetIsInCheckPoint(true);
            }
        }
    }

    private void OnTriggerExit(Collider other)
    {
        if("PlayerNoumenon".Equals(other.gameObject.name))
        {
            Player.sharedPlayer().SetIsInCheckPoint(false);
        }
    }

}
