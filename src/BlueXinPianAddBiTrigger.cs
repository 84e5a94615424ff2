/*
 * Same pickup as AddHuoDongBTrigger but grants 150: on entry by "PlayerNoumenon" outside a
 * rebirth, plays "SFX_BINGO", calls GetHuodongBi(150), then the optional SetTouchDo action.
 */
using System;
using UnityEngine;

public class BlueXinPianAddBiTrigger : MonoBehaviour
{
    Action TouchDo;
    private void OnTriggerEnter(Collider other)
    {
        if (other.name == "PlayerNoumenon" && Player.sharedPlayer().rebirthManager.isRebirthing == false)
        {
            JinxServiceFactory.SharedJinxServiceFactory().GetAudioService().PlayYuYin("SFX_BINGO");
            Player.sharedPlayer().ingamedatamanager.GetHuodongBi(150);
            if (TouchDo != null)
            {
                TouchDo();
            }
        }
    }

    /// <summary>
    /// Replaces any earlier action; passing null turns the callback off.
    /// </summary>
    public void SetTouchDo(Action Do)
    {
        TouchDo = Do;
    }
}
