using UnityEngine;

// this script is attached to the ingame Player to control animation play
public class SwitchLanAnimationPlayerNewHome : MonoBehaviour
{

    Animator animator;


    void Start()
    {
        NotificationCenter.DefaultCenter.AddObserver(this, NotificationConstant.INGAME_ON_IDLE);
        this.animator = GetComponent<Animator>();
    }
    void onIdle()
    {
        animator.SetBool("GoDie", false);
        animator.Play("idle");
        this.animator.SetBool("InUI", true);
    }

}
