using UnityEngine;

public class SwordAnimationController : MonoBehaviour
{
    Animator animator;
    float speedBackup;
	// Use this for initialization
	void Start ()
    {
		animator=GetComponent<Animator>();
        speedBackup = animator.speed;
	}
	
	// Update is called once per frame
	void Update ()
    {
        if(Player.sharedPlayer() != null)
        {
            animator.speed = speedBackup * Player.sharedPlayer().clockScale;
        }
        else
        {
            animator.speed = 1;
        }

    }
}
