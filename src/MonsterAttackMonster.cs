/*
 * Handles contact between this monster's collider, two parents below its Monster, and other
 * monsters. Colliders named "TounchTrigger" are treated as monster contacts. A "sideWallTrriger"
 * contact kills the other monster only when this one is a HugeMonster. Fly, magic and fever types
 * are ignored, special monsters are sent to DIEBACK, and bombs either destroy each other or
 * attack. For ordinary monsters, this monster's position in the other's local space decides
 * whether to ignore the contact, nudge the other forward, or knock back whichever one is not
 * already recoiling.
 */
using UnityEngine;

public class MonsterAttackMonster : MonoBehaviour
{
    /// <summary>
    /// Found two parents up at Start, the same owner that base.transform.parent.parent resolves to
    /// below.
    /// </summary>
    private Monster moster;

    private void Start()
    {
        moster = base.transform.parent.parent.GetComponent<Monster>();
    }

    private void OnTriggerEnter(Collider other)
    {
        if (!(other.gameObject.name == "TounchTrigger"))
        {
            // A side-wall contact kills the other monster only when this monster is a HugeMonster;
            // any other side-wall contact is ignored.
            if (other.gameObject.name == "sideWallTrriger" && base.transform.parent.parent.GetComponent<HugeMonster>() != null)
            {
                other.transform.parent.parent.GetComponent<Monster>().MonsterDie(false);
            }
            return;
        }
        if (other.transform.parent.parent.GetComponent<FlyMonster>() != null)
        {
            return;
        }
        if (other.transform.parent.parent.GetComponent<MagicMonster>() != null)
        {
            return;
        }
        if (other.transform.parent.parent.GetComponent<SpecialMonster>() != null)
        {
            // Any monster touching a SpecialMonster sends it straight into DIEBACK.
            other.transform.parent.parent.GetComponent<SpecialMonster>().MonsterBackMove(true, MonsterState.DIEBACK, true, false, false, false, false, true);
            return;
        }
        if (other.transform.parent.parent.GetComponent<FerverFlyMonster>() != null)
        {
            return;
        }
        if (other.transform.parent.parent.GetComponent<FerverMonster>() != null)
        {
            return;
        }
        // Both parents must be named "bomb" for both BombToolMonsters to die. A single bomb
        // attacks instead of knocking the other back.
        if (other.transform.parent.parent.name == "bomb" && base.transform.parent.parent.name == "bomb")
        {
            other.transform.parent.parent.GetComponent<BombToolMonster>().MonsterDie(false);
            base.transform.parent.parent.GetComponent<BombToolMonster>().MonsterDie(false);
            return;
        }
        if (base.transform.parent.parent.name == "bomb")
        {
            base.transform.parent.parent.GetComponent<BombToolMonster>().Attack();
            return;
        }
        Monster component = other.transform.parent.parent.GetComponent<Monster>();
        // The position is in the other monster's local space, where +z is its forward axis. A
        // negative z means this monster is behind it.
        Vector3 vector = component.transform.InverseTransformPoint(moster.transform.position);
        // A HugeMonster kills the other regardless of relative position, because this check comes
        // before the behind test.
        if (base.transform.parent.parent.GetComponent<HugeMonster>() != null)
        {
            component.MonsterDie(false);
            return;
        }
        if (vector.z < 0f)
        {
            return;
        }
        // Exactly coinciding positions give no direction. The other monster is shifted 0.5 along
        // world z, and a ShieldMonster in BEATTACKBACK loses its shield. The type-name comparison
        // matches that exact class only.
        if (vector.x == 0f && vector.y == 0f && vector.z == 0f)
        {
            if (base.transform.parent.parent.GetComponent<FerverFlyMonster>() != null)
            {
                return;
            }
            component.transform.position = new Vector3(component.transform.position.x, component.transform.position.y, component.transform.position.z + 0.5f);
            if (component.mosterState == MonsterState.BEATTACKBACK && component.GetType().ToString() == "ShieldMonster")
            {
                other.transform.parent.parent.GetComponent<ShieldMonster>().BreackShield();
            }
            return;
        }
        // If the other monster is neither recoiling nor getting up, it is knocked back only when
        // idle, advancing, warning or attacking, and only when this monster is not a FlyMonster.
        if (component.mosterState != MonsterState.BEATTACKBACK && component.mosterState != MonsterState.BEHITBACK && component.mosterState != MonsterState.ATTACKGETUP && component.mosterState != MonsterState.HITGETUP)
        {
            if ((component.mosterState == MonsterState.IDEL || component.mosterState == MonsterState.ADVANCE || component.mosterState == MonsterState.WARNING || component.mosterState == MonsterState.ATTACKING) && !(moster.transform.GetComponent<FlyMonster>() != null))
            {
                component.MonsterBackMove(true, MonsterState.BEHITBACK, true, false, false, false, false, false);
                moster.CloseColliderWithDelay(MonsterState.BEHITBACK);
            }
        }
        else if (!(moster.transform.GetComponent<FlyMonster>() != null))
        {
            // The other monster is already recoiling or getting up, so the roles swap and this
            // monster is knocked back instead.
            component.CloseColliderWithDelay(MonsterState.BEHITBACK);
            moster.MonsterBackMove(true, MonsterState.BEHITBACK, true, false, false, false, false, false);
        }
    }
}
