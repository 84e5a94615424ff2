/*
 * When PlayerNoumenon enters, this plays a voice line, sets the guide index to AIR_COMBAT_End and
 * sends a DoNotPremisson slice input. It then unfreezes MyButton, and it repeats on every entry.
 */
using UnityEngine;

public class GuideTipsFreeContal : MonoBehaviour {

	private AudioService mAudioService {
		get {
			return JinxServiceFactory.SharedJinxServiceFactory().GetAudioService();
		}
	}
	void OnTriggerEnter(Collider other) {
	
		if (other.gameObject.name == "PlayerNoumenon"){
			mAudioService.PlayYuYin("c000_VO_GetFree", 1f);
			JinxServiceFactory.SharedJinxServiceFactory ().GetNewbieGuideService ().SetGuideIndex ((int)NewbieOccurType.AIR_COMBAT_End);
			JinxServiceFactory.SharedJinxServiceFactory ().GetNewbieGuideService ().InputEvent ("DoNotPremisson", InputType.SLICE);
			MyButton.isFreeze = false;
		
		}
	}
}
