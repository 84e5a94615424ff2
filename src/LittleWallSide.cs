/*
 * Side wall that pushes things back. Fireball obstacles explode, and the player is bounced
 * sideways unless shouldNotBounce is set. Monsters already knocked back or dying bounce too and
 * get their back-attack time set.
 */
using UnityEngine;

public class LittleWallSide : MonoBehaviour
{
    

	private Player playerScript;
    // Use this for initialization
    void Start () {
	

	}
	
	void OnTriggerEnter (Collider other) {
        if(other.gameObject.name == "BaseE_N_GoodHuoQiu" || other.gameObject.name == "BaseE_N_HuoQiu") {
            other.GetComponent < DongTaiZhangAiManagerBase>().ZhangAiBoom();
            return;
        }
        // 如果碰撞到的是玩家，让玩家往左/往右滚动
        if (other.gameObject.name == "PlayerNoumenon")
        {
            playerScript = Player.sharedPlayer();
        }
        // 处于弹射状态时，不影响运动
        if (other.gameObject.name == "PlayerNoumenon" && playerScript.shouldNotBounce == false)
        {
            playerScript.moveBackLeftRight(this.gameObject);
        }
        // 如果是转向侧写墙壁时（按左右键时会出现的情况），如果碰撞到了怪物，那么怪物也往后滚动
        else if (other.gameObject.name == "sideWallTrriger")
        {
            Monster monster = other.transform.parent.parent.GetComponent<Monster>();
            if (monster.mosterState == MonsterState.BEHITBACK || monster.mosterState == MonsterState.BEATTACKBACK || monster.mosterState == MonsterState.DIEBACK)
            {
                monster.moveBackLeftRight(this.gameObject,other.transform.parent.parent.gameObject);
                monster.SetBackAttactTimeForMonster();
            }
        }
    }
}
