/*
 * Start caches the BombToolMonster on the grandparent transform; each later trigger entry by an
 * object named "CheckPoint" passes that object's world y to MonsterInStoragePointDie.
 */
using UnityEngine;

public class BombToolInStoragePointTrigger : MonoBehaviour
{
    private BombToolMonster bombToolMonster;

    private void Start () {
        bombToolMonster = transform.parent.parent.GetComponent<BombToolMonster>();
    }
	
    private void OnTriggerEnter(Collider other)
    {
        if(other.gameObject.name == "CheckPoint")
        {
            bombToolMonster.MonsterInStoragePointDie(other.transform.position.y);
        }
    }
}
