/*
 * Plays a pair of sibling animations when an object named "PlayerNoumenon" enters this trigger,
 * picking the clip pair from the parent's name.
 */
using UnityEngine;

public class QianZiAnimationController : PoolObjectBehavior
{
    private Animation animL;
    private Animation animR;

    public override void Reset(Transform bornTransform, Transform localTransform)
    {
        // Caches the Animation components of the parent's first and second children, so
        // OnTriggerEnter needs Reset to have run first.
        animL = transform.parent.GetChild(0).GetComponent<Animation>();
        animR = transform.parent.GetChild(1).GetComponent<Animation>();
    }

    void Awake()
    {
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.name == "PlayerNoumenon")
        {
            if (transform.parent.gameObject.name == "ATW_QZ_r")
            {
                animL.Play("ATW_Qz_r_r");
                animR.Play("ATW_Qz_r_L");
            }
            else
            {
                animL.Play("ATW_Qz_l_B");
                animR.Play("ATW_Qz_l");
            }
        }
    }
}
