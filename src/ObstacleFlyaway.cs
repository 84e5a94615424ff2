/*
 * Flings obstacles away from the player and fades them out. Flyaway skips a few named obstacle
 * kinds, shows a crush effect on the player and registers a FlyawayStatus. Update moves each
 * registered object along the player's axes at the time of the hit until it falls back under local
 * height 5, then ShowEffect hides it behind a particle. The entry is removed one second later, so
 * isFlyingaway stays true until then.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class FlyawayStatus
{
	public Vector3 up;
	public Vector3 forward;
	public Vector3 right;
	public Vector3 flyPosition;
	public float velocityY;
	public float velocityZ;
	public float velocityX;
	public float rotateVelocityZ;
	public float rotateVelocityX;
	public float gravity;
	public float localY;
	public bool finished;
}

public class ObstacleFlyaway : MonoBehaviour
{
	/// <summary>
	/// Static, so the side alternates across every instance on each accepted hit.
	/// </summary>
	private static bool goLeft = false;

	void Awake()
	{
	}

	void Start()
	{
		
	}

	public bool isFlyingaway(GameObject obj)
	{
		return objectRotations.ContainsKey (obj);
	}

	void ShowEffect (GameObject obj)
	{
		ObjectPool.DefaultObjectPool.GetObjectFromPool("particles/flyAwayDisappear", delegate(GameObject effect)
		{
			effect.transform.position = obj.transform.position;
			effect.transform.localRotation = Quaternion.identity;
			obj.SetActive(false);
			StartCoroutine(returnEffect (effect, obj));
		});
	}

    IEnumerator returnEffect (GameObject effect, GameObject obj)
	{
		yield return new WaitForSeconds (1f);
		ObjectPool.DefaultObjectPool.returnObjectToPool (effect);
		objectRotations.Remove (obj);
	}

	void Update ()
	{
        if (Player.sharedPlayer().isPause)
        {
            return;
        }

		foreach (var key in objectRotations.Keys)
		{
			FlyawayStatus status = objectRotations[key];

			if (status.finished == false)
			{
				// Movement scales with Player.dt, but the rotation below adds fixed degrees per
				// frame.
				status.velocityY += status.gravity * Player.dt;
				status.localY += status.velocityY * Player.dt;
				key.transform.position += status.up * status.velocityY * Player.dt + status.forward * status.velocityZ * Player.dt + status.right * status.velocityX * Player.dt;
				key.transform.Rotate(new Vector3(status.rotateVelocityX, 0, status.rotateVelocityZ));

				// Ends only on the way down; with the launch values below, the object peaks at 6
				// and finishes after falling to 5.
				if (status.localY < 5 && status.velocityY < 0)
				{
					status.finished = true;
					ShowEffect(key);
				}
			}
			
		}
	}

	public void Flyaway(GameObject gameobj)
	{
		GameObject obj = gameobj;

        if (obj.name.Equals("T_LQ_dangban") || obj.name.StartsWith("Platform") ||
            obj.name.StartsWith("ValleyWall") || obj.name.StartsWith("AS_L_thinN")
            || obj.name.StartsWith("yanbi_jiedi"))
        {
            return;
        }

		ObjectPool.DefaultObjectPool.GetObjectFromPool("particles/wudi_pengzhuangfankui", delegate(GameObject crushEffect)
			{
                crushEffect.transform.parent = Player.sharedPlayer().transform.GetChild(4);
				crushEffect.transform.localPosition = Vector3.zero;
				crushEffect.transform.localScale = Vector3.one;
				crushEffect.transform.localRotation = Quaternion.identity;
				ObjectPool.DefaultObjectPool.returnObjectToPoolWithDelay (crushEffect, 1f);

				goLeft = !goLeft;

				FlyawayStatus status = new FlyawayStatus ();
				status.up = Player.sharedPlayer().transform.parent.up.normalized;
				status.forward = Player.sharedPlayer().transform.parent.forward.normalized;
				status.right = Player.sharedPlayer().transform.parent.right.normalized;
				float height = 6f;
				float interval = 0.4f;
				// Solves for a rise that peaks at height 6 after 0.4 s: gravity = -2*6/0.16 = -75
				// and launch speed = 75*0.4 = 30, since 30*30/(2*75) = 6.
				status.gravity = -2 * height / (interval * interval);
				status.velocityY = -status.gravity * interval;
				status.velocityZ = Player.sharedPlayer().roadFollower.speed + 100f;
				status.velocityX = goLeft ? -15 : 15;
				status.rotateVelocityZ = goLeft ? -2 : 2;
				status.rotateVelocityX = 0.5f;
				status.localY = 0;
				// The object is registered only inside the pool callback, so Update ignores it
				// until the crush effect has been handed over.
				objectRotations [obj] = status;
			});
	}

	private IDictionary <GameObject,FlyawayStatus> objectRotations = new Dictionary<GameObject, FlyawayStatus>();


}
