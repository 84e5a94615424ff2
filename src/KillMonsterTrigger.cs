/*
 * Kills monsters whose collider named "monsterTrigger" touches this trigger, on enter and on every
 * stay callback. The Monster component is looked up two levels above that collider, and monsters
 * are skipped when that ancestor's name starts with "E_N_F".
 */
using UnityEngine;

public class KillMonsterTrigger : MonoBehaviour
{
    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.name == "monsterTrigger")
        {
            if (other.transform.parent.parent.gameObject.name.StartsWith("E_N_F"))
            {
                return;
            }

            other.transform.parent.parent.GetComponent<Monster>().MonsterDie(false);        
        }
    }

    void OnTriggerStay(Collider other)
    {
        if (other.gameObject.name == "monsterTrigger")
        {
            if (other.transform.parent.parent.gameObject.name.StartsWith("E_N_F"))
            {
                return;
            }

            other.transform.parent.parent.GetComponent<Monster>().MonsterDie(false);
        }
    }
}
