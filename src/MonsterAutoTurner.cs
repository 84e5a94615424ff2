/*
 * When a monster's side-wall trigger enters this collider, a ThiefMonster in RUN state or any
 * MagicMonster jumps with this component's height and time. All other monster types pass through
 * unaffected.
 */
using UnityEngine;

public class MonsterAutoTurner : MonoBehaviour
{
    public float height = 6f;

    public float time = 5E-2f;

    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.name == "sideWallTrriger")
        {
            Monster component = other.transform.parent.parent.GetComponent<Monster>();
            if (component.GetType().ToString() == "ThiefMonster")
            {
                if (component.mosterState == MonsterState.RUN)
                {
                    component.MonsterJump(height, time);
                }
            }
            else if (component.GetType().ToString() == "MagicMonster")
            {
                component.MonsterJump(height, time);
            }
        }
    }
}
