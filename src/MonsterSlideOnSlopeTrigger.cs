/*
 * Knocks a monster that is standing still into its hit-back state when its "TounchTrigger"
 * collider enters this trigger.
 */
using UnityEngine;

public class MonsterSlideOnSlopeTrigger : MonoBehaviour
{
    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.name == "TounchTrigger")
        {
            var monsterScript = other.transform.parent.parent.GetComponent<Monster>();
            // Only monsters whose basic movement reports no motion are switched; moving ones pass
            // through unchanged.
            if (!monsterScript.MonsterbasicMovement.GetIsMove())
            {
                monsterScript.SetBackDirection(Vector3.zero, false, AttackType.NONE);
                monsterScript.MonsterBackMove(false, MonsterState.BEHITBACK, false, false, false, false, false, false);
            }
        }
            
    }
}
