/*
 * Re-enables its box collider on each enable and disables it when PlayerNoumenon enters.
 */
using UnityEngine;

public class GuideTriggerFever : MonoBehaviour {

	void OnEnable(){
		transform.GetComponent<BoxCollider> ().enabled = true;
	}
	void OnTriggerEnter(Collider other) {
		if (other.gameObject.name == "PlayerNoumenon"){
			transform.GetComponent<BoxCollider>().enabled = false;		
		}
	}
}
