/*
 * When the object named PlayerNoumenon enters, it turns off its own BoxCollider. Then, only if
 * guide guidedeIndex has not occurred yet, it sets that guide index, shows the pause button for
 * index 1, sends an input event to the guide service and freezes MyButton.
 */
using UnityEngine;

public class TargetGuideTrigger : MonoBehaviour
{
    /// <summary>
    /// Public, so Unity serializes it and each trigger instance can be set in the Inspector; it
    /// defaults to 0.
    /// </summary>
    public int guidedeIndex = 0;

    private void OnEnable()
    {
        transform.GetComponent<BoxCollider>().enabled = true;
    }

    private void OnTriggerEnter(Collider other)
    {
        if(other.gameObject.name == "PlayerNoumenon"){
            // The collider goes off before the guide check, so the trigger fires only once per
            // enable, even when the guide has already occurred.
            transform.GetComponent<BoxCollider>().enabled = false;
            if(!JinxServiceFactory.SharedJinxServiceFactory().GetNewbieGuideService().IsGuideOccured(guidedeIndex)){
                JinxServiceFactory.SharedJinxServiceFactory().GetNewbieGuideService().SetGuideIndex(guidedeIndex);
                if(guidedeIndex == 1){
                    GameBattleManager.instance.ShowPauseBth();
                }
				//增加新手引导并且冻结棤向摇杆输入的接口，避免碰撞子弹增加了幻觉buff导致摇杆混乱
				JinxServiceFactory.SharedJinxServiceFactory().GetNewbieGuideService().InputEvent("DoNotPremisson",InputType.SLICE);
				// Sets a static flag on MyButton; nothing in this class clears it.
				MyButton.isFreeze = true;
            }
        }
    }
}
