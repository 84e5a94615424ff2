/*
 * Plays the Animation found under the first child once when a matching collider enters the
 * trigger, and puts the animated object's local transform back on reset. Awake caches that
 * Animation and its starting local position, rotation and scale, and ResetDatas restores them.
 * OnTriggerEnter fires for an object named "PlayerNoumenon" or for a "sideWallTrriger" collider
 * whose grandparent has ThiefMonster or MagicMonster.
 */
using UnityEngine;

public class MyPlayAnimatorWithTrigger : PathAwareObject {
	Animation animator;

	Vector3 position;
	Vector3 rotation;
	Vector3 scale;

	/// <summary>
	/// Starts false, so triggers do nothing until ResetDatas arms it, and each arming allows one
	/// play.
	/// </summary>
	bool permitThrough;

	void Awake ()
	{
		// the animator is in the 1st child

		animator = transform.GetChild (0).GetComponentInChildren<Animation> ();

		// record initial transforms
		position = animator.transform.gameObject.transform.localPosition;
		rotation = animator.transform.gameObject.transform.localEulerAngles;
		scale = animator.transform.gameObject.transform.localScale;

	}

	public override void ResetDatas()
	{
		// Repeats Awake's lookup when the field is still null, so a reset also works if it comes
		// before Awake.
		if (animator == null) {
			animator = transform.GetChild (0).GetComponentInChildren<Animation> ();

			// record initial transforms
			position = animator.transform.gameObject.transform.localPosition;
			rotation = animator.transform.gameObject.transform.localEulerAngles;
			scale = animator.transform.gameObject.transform.localScale;
		
		}
		// The component is disabled after Play, and the saved local values are written back
		// afterwards.
		animator.Play();
		animator.enabled = false;
		permitThrough = true;

		animator.transform.gameObject.transform.localPosition = position;
		animator.transform.gameObject.transform.localEulerAngles = rotation;
		animator.transform.gameObject.transform.localScale = scale;
	}

	void OnTriggerEnter(Collider other)
	{
		if (other.name == "PlayerNoumenon") {	
			
			if (permitThrough) {

				animator.enabled = true;
				animator.Play ();
				permitThrough = false;
			}
		} else if (other.gameObject.name == "sideWallTrriger") {
			
			// The wall trigger must sit two levels below the monster object, or the grandparent
			// lookup fails.
			if (other.transform.parent.parent.GetComponent<ThiefMonster> () != null || other.transform.parent.parent.GetComponent<MagicMonster> () != null) {
				
				if (permitThrough) {

					animator.enabled = true;
					animator.Play ();
					permitThrough = false;
				}
			}
		}
	}

}
