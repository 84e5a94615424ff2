/*
 * On player entry, records the next ground level as the parent's stored local y plus the parent's
 * current local y. Auto-jump starts when the player is not already auto-jumping, is below that
 * goal, and is invincible, or is piercing while noResponseToEnlarge is unset. Example: goal 5 with
 * the player at 4 starts the jump.
 */
using UnityEngine;

public class InvincibleAutoJump : MonoBehaviour
{
	public bool noResponseToEnlarge = false;

	void OnTriggerEnter (Collider other)
	{
		if(other.name == "PlayerNoumenon"){
			float parentY = GetComponentInParent<LocalYRecorder>().GetLocalY();
			float goalY = Player.sharedPlayer().nextGroundLevel = parentY + transform.parent.localPosition.y;
			bool invincibleState = FaLaoHuHang.JieFaLaoZheng(Player.sharedPlayer().GetIsTianShengXiaFang ()) == 1121;
			bool pierceState = FaLaoHuHang.JieFaLaoZheng(Player.sharedPlayer().QianChongWDI) == 808;
			if(!Player.sharedPlayer().isJumpingByAutoPilot){
				if(invincibleState || (!noResponseToEnlarge && pierceState))
				{
					if(Player.sharedPlayer().transform.localPosition.y < goalY){
						Player.sharedPlayer().isJumpingByAutoPilot = true;
					}
				}
			}
		}

	}

}
