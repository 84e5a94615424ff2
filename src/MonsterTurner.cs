/*
 * Turns a ThiefMonster left or right at random when its "sideWallTrriger" collider enters this
 * trigger.
 */
using UnityEngine;

public class MonsterTurner : MonoBehaviour
{
    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.name == "sideWallTrriger" )
        {
            var monsterScript = other.transform.parent.parent.GetComponent<Monster>();
            if ((monsterScript.GetType()).ToString() == "ThiefMonster")
            {
                // With int bounds Random.Range leaves out the maximum, so the value is 0 or 1 and
                // each turn has an even chance.
                var randomValue = Random.Range(0, 2);
                if (randomValue == 0)
                    monsterScript.MonsterTurnLeft();
                else
                    monsterScript.MonsterTurnRight();
            }
            
        }
    }
}
