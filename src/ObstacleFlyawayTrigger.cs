/*
 * When the player's body enters while pierce holds, walks up to this object's root transform and
 * flings that whole root through the ObstacleFlyaway component cached from the player at start.
 */
using UnityEngine;

public class ObstacleFlyawayTrigger : MonoBehaviour
{
	private ObstacleFlyaway flyaway;

	void Start ()
	{
		flyaway = Player.sharedPlayer().GetComponent<ObstacleFlyaway> ();
	}
	
	void OnTriggerEnter (Collider other)
	{
		if (other.gameObject.name == "PlayerNoumenon") {
            bool pierce = FaLaoHuHang.JieFaLaoZheng(Player.sharedPlayer().QianChongWDI) == 808;
            if (pierce)
            {
                Transform tmp = transform;
                while (tmp.parent != null)
                {
                    tmp = tmp.parent;
                }
                flyaway.Flyaway(tmp.gameObject);
            }
		}
	}
}
