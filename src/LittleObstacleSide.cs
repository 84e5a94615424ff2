/*
 * Reacts to objects entering an obstacle's side trigger, telling them apart only by GameObject
 * name: fireballs are detonated, the player body refreshes the cached player, a monster's
 * side-wall trigger may push the monster sideways, and a missile is exploded.
 */
using UnityEngine;

public class LittleObstacleSide : MonoBehaviour
{

    private Player playerScript;
    public bool canClimb = false;
    public bool isIgnoreForward = false;
    /// <summary>
    /// When true, monster side-wall triggers are ignored and the monster is never pushed back.
    /// </summary>
    public bool ignoreMonster = false;
    // Use this for initialization
    void Start()
    {

    }

    void OnTriggerEnter(Collider other)
    {
        // Fireballs return right after detonating, so none of the later checks run for them.
        if(other.gameObject.name == "BaseE_N_GoodHuoQiu" || other.gameObject.name == "BaseE_N_HuoQiu") {
            other.GetComponent<DongTaiZhangAiManagerBase>().ZhangAiBoom();
            return;
        }
        if (other.gameObject.name == "PlayerNoumenon")
        {
            playerScript = Player.sharedPlayer();
            if (!Player.sharedPlayer().isControl)
            {
                return;
            }
        }
        // 如果是转向侧写墙壁时（按左右键时会出现的情况），如果碰撞到了怪物，那么怪物也往后滚动
        else if (other.gameObject.name == "sideWallTrriger" && !ignoreMonster)
        {
            // The Monster component is fetched two levels up, so the trigger must sit as a
            // grandchild of the monster's object.
            Monster monster = other.transform.parent.parent.GetComponent<Monster>();
            if (monster.mosterState == MonsterState.BEHITBACK || monster.mosterState == MonsterState.BEATTACKBACK || monster.mosterState == MonsterState.DIEBACK ||
                monster.mosterState == MonsterState.WARNING || monster.mosterState == MonsterState.IDEL || monster.mosterState == MonsterState.HITGETUP ||
                monster.mosterState == MonsterState.TREADDIEBACK || monster.mosterState == MonsterState.ATTACKGETUP ||
                monster.mosterState == MonsterState.ATTACKING || monster.mosterState == MonsterState.SCAREBACK || monster.mosterState == MonsterState.SCARERUN
                || monster.mosterState == MonsterState.RUN || monster.mosterState == MonsterState.RUNCALLUP)
            {
                monster.moveBackLeftRight(this.gameObject,other.transform.parent.parent.gameObject);
            }
        }
        // This is a separate check, not part of the chain above, so it runs whenever no earlier
        // branch returned.
        if (other.gameObject.name == "Missile")
        {
            other.gameObject.GetComponent<MissileController>().MissleBomb();
        }
    }
}
