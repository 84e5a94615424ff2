/*
 * Standalone side-wall kill trigger. A monster's "sideWallTrriger" entering kills the monster if
 * it is in one of the listed states, and marks kill state -1 when it is SCARERUN or RUN.
 */
using UnityEngine;

public class MonsterDie : MonoBehaviour 
{

	void Start () 
	{
	
	}
	
	void Update () 
	{
	
	}

	void OnTriggerEnter (Collider other) 
	{
		if (other.gameObject.name == "sideWallTrriger") 
		{
			// The Monster is fetched two parents above the trigger collider; the code relies on
			// that hierarchy.
			Monster monster = other.transform.parent.parent.GetComponent<Monster> ();
			if ((monster.mosterState == MonsterState.BEATTACKBACK || monster.mosterState == MonsterState.BEHITBACK
				|| monster.mosterState == MonsterState.RUN || monster.mosterState == MonsterState.RUNCALLUP
				|| monster.mosterState == MonsterState.HITGETUP || monster.mosterState == MonsterState.ATTACKGETUP
				|| monster.mosterState == MonsterState.WARNING || monster.mosterState == MonsterState.IDEL
				|| monster.mosterState == MonsterState.TREADDIEBACK || monster.mosterState == MonsterState.ATTACKING
				||monster.mosterState == MonsterState.SCAREBACK))
			{
				monster.MonsterDie ();
			}

			// Checked after MonsterDie, so it sees the state that call leaves behind.
			if (monster.mosterState == MonsterState.SCARERUN || monster.mosterState == MonsterState.RUN) 
			{
				monster.SetMonsterKillState (-1);
			}
		}
	}
}
