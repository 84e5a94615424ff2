/*
 * While the player is between 50 and 60 units away, both exclusive, starts a half-second rotation
 * tween toward z 359.99 degrees whenever no earlier tween is still running.
 */
using DG.Tweening;
using UnityEngine;

public class ComingFishRotate : MonoBehaviour {
    private Tweener tweener;
	// Update is called once per frame
	void Update () {
        float distance = Vector3.Distance(this.transform.position, Player.sharedPlayer().transform.position);
        if (distance < 60 && distance > 50)
        {
            if(tweener == null || tweener.IsComplete())
                tweener = transform.DORotateQuaternion(Quaternion.Euler(0, 0, 359.99f), 0.5f);
        }
	}
}
