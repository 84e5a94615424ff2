/*
 * When the climbing player's body leaves and no super jump is readied or running, the climb timer
 * is zeroed unless GetIsLianxuVelveRenZouBi accepts the parent together with the z size of the
 * sibling FYZBsidebox collider.
 */
using UnityEngine;

public class VelveRenZouBiEndTrigger : MonoBehaviour {
    Player playerScript { get { return Player.sharedPlayer(); } }
    void OnTriggerExit(Collider other)
    {
        if (other.gameObject.name == "PlayerNoumenon"&&playerScript.basicMovement.isClimbing)
        {
            if (!playerScript.GetiSReadSuperJump()&& playerScript.IsSuperJumping()==false)
            {
                float i = transform.parent.Find("FYZBsidebox").GetComponent<BoxCollider>().size.z;
                if (playerScript.GetIsLianxuVelveRenZouBi(transform.parent.gameObject, i) == false)
                {
                    playerScript.basicMovement.SetClimbTotalTime(0);
                }
            }
  
        }
    }
}
