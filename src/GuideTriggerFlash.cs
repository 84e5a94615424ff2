/*
 * Arms its box collider on enable and turns it off after the first PlayerNoumenon entry.
 */
using UnityEngine;

public class GuideTriggerFlash : MonoBehaviour {

	void OnEnable(){
		transform.GetComponent<BoxCollider> ().enabled = true;
	}
	void OnTriggerEnter(Collider other) {
		if (other.gameObject.name == "PlayerNoumenon"){
			transform.GetComponent<BoxCollider>().enabled = false;		
		}
	}
}
