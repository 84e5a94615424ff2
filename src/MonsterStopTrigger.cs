/*
 * When a "sideWallTrriger" collider enters and its grandparent carries a MagicMonster, changes
 * that monster's reset-idle index and then sends it back to idle.
 */
using UnityEngine;

public class MonsterStopTrigger : MonoBehaviour
{
    private void OnTriggerEnter(Collider other)
    {
        if(other.gameObject.name == "sideWallTrriger" && other.transform.parent.parent.GetComponent<MagicMonster>() != null)
        {
            var monsterScript = other.transform.parent.parent.GetComponent<MagicMonster>();
            monsterScript.ChangeMonsterResetIdelIndex();
            monsterScript.MagicResetIdle();

        }    
    }
}
