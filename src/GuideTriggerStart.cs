/*
 * On a PlayerNoumenon entry outside rebirth, disables its collider. If UPGRADE_Init has not
 * occurred, it also sets that guide index, sends a DoNotPremisson slice input, and freezes buttons
 * and player control; OnEnable re-arms the collider.
 */
using UnityEngine;

public class GuideTriggerStart : MonoBehaviour {

	void OnEnable(){
		transform.GetComponent<BoxCollider> ().enabled = true;
	}
    
	void OnTriggerEnter(Collider other) {
		if (other.gameObject.name == "PlayerNoumenon"){
			// Returning before the collider is disabled keeps the trigger armed, so a later entry
			// can still fire.
			if(Player.sharedPlayer().rebirthManager.isRebirthing)
				return;
			
			transform.GetComponent<BoxCollider>().enabled = false;
			if(!JinxServiceFactory.SharedJinxServiceFactory().GetNewbieGuideService().IsGuideOccured((int)NewbieOccurType.UPGRADE_Init))
			{
				JinxServiceFactory.SharedJinxServiceFactory().GetNewbieGuideService().SetGuideIndex((int)NewbieOccurType.UPGRADE_Init);
				JinxServiceFactory.SharedJinxServiceFactory().GetNewbieGuideService().InputEvent ("DoNotPremisson", InputType.SLICE);
                MyButton.isFreeze = true;
                Player.sharedPlayer().isControl = false;
			}
		}
	}
}
