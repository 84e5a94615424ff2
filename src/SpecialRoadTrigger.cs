/*
 * Moves the player and road-following monsters onto and off the SpecialRoadPath found on this same
 * object. Objects are told apart by name. PlayerNoumenon is routed to Player's GoInToSpecialRoad
 * and ExitSpecialRoad, and RoadFollowerFish is routed to the Monster on its grandparent. Monsters
 * whose runtime type is FlyMonster or FerverFlyMonster are skipped on both entry and exit.
 */
using UnityEngine;

public class SpecialRoadTrigger : MonoBehaviour
{
    private SpecialRoadPath specialRoadPath;

    private void Start() {
        specialRoadPath = GetComponent<SpecialRoadPath>();
    }

    private void OnTriggerEnter(Collider other) {
        if (other.gameObject.name == "PlayerNoumenon") {
            Player.sharedPlayer().GoInToSpecialRoad(specialRoadPath);
        }  
        if (other.gameObject.name == "RoadFollowerFish") {
      
            // GetType().ToString() yields the full runtime type name, so only exact types with
            // these names are skipped and their subclasses are not. The fish collider's
            // grandparent must carry a Monster component.
            string monsterTypeName = other.transform.parent.parent.GetComponent<Monster>().GetType().ToString();

            if (monsterTypeName == "FlyMonster" || monsterTypeName == "FerverFlyMonster") {
                return;
            }
           
            bool logFish = other.gameObject.transform.parent.GetComponent<BasicMovement>().CanLog;
       

            other.transform.parent.parent.GetComponent<Monster>().GoInToSpecialRoad(specialRoadPath);
        }
    }

    private void OnTriggerExit(Collider other) {
        if (other.gameObject.name == "PlayerNoumenon") {
            Player.sharedPlayer().ExitSpecialRoad(specialRoadPath);
        }
        if (other.gameObject.name == "RoadFollowerFish") {

            // The fish collider's parent must carry a BasicMovement component.
            bool logFish = other.gameObject.transform.parent.GetComponent<BasicMovement>().CanLog;
            string monsterTypeName = other.transform.parent.parent.GetComponent<Monster>().GetType().ToString();

            if (monsterTypeName == "FlyMonster" || monsterTypeName == "FerverFlyMonster") {
                return;
            }

            // Exit runs only for monsters that passed the type check above.
            other.transform.parent.parent.GetComponent<Monster>().ExitSpecialRoad(specialRoadPath);
            if (other.gameObject.transform.parent.GetComponent<BasicMovement>().CanLog) {

                for (int i = 0; i < other.gameObject.transform.parent.GetComponent<BasicMovement>().specialRoadPool.Count; i++) {

                }
            }
        }
    }
}
