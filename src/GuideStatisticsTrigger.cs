/*
 * Re-arms its box collider whenever the object is enabled and switches the collider off on the
 * first PlayerNoumenon entry, so the trigger fires once per activation.
 */
using UnityEngine;

public class GuideStatisticsTrigger : MonoBehaviour {

	/**用於記錄 對應的step index*/
	public int stepIndex = 0;
void OnEnable(){
		transform.GetComponent<BoxCollider> ().enabled = true;
	}
	void OnTriggerEnter(Collider other) {
		if (other.gameObject.name == "PlayerNoumenon") {
			transform.GetComponent<BoxCollider> ().enabled = false;
		}
	}


}
