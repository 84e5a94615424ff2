/*
 * Flying enemy that, after each base Monster update, decides whether to chase the player
 * vertically, moving its first and fourth children up or down together by the same Y offset.
 * Following arms once the monster is more than 10 and less than followPlayerDistance units ahead
 * of the player in Z and, if a height gate is set, the player passes that gate on first entering
 * the range. AfterReset records the resting local Y of child 0 and clears the flags; the floor
 * used throughout is that resting Y minus 1. SelectTriggerRange reshapes the attack trigger by
 * comparing the monster's road index with the player's. A collider-close call hides the triggers
 * for two seconds by coroutine.
 */
using UnityEngine;
using System.Collections;

public class FlyMonster : Monster
{

    public float followPlayerDistance;
    public float followPlayerHight;
    public float canfollowPlayerHight;

    /// <summary>
    /// Resting local Y of child 0, captured at reset; the follow logic keeps child 0 from staying
    /// below this value minus 1.
    /// </summary>
    private float flyMonsterLocalY;
    public Vector3 attackTriggerOtherSideSize = new Vector3(0, 0, 0);
    public Vector3 attackTriggerOtherSideCenter = new Vector3(0, 0, 0);
    bool isCanFollow = false;
    bool rangeIsCanFollow = false;
    /// <summary>
    /// Makes the height gate one-shot: only the first in-range frame decides rangeIsCanFollow when
    /// canfollowPlayerHight is non-zero.
    /// </summary>
    private bool firstInRangeIsCanFollow = true;
    /// <summary>
    /// Zdist is positive when the monster is ahead of the player in Z; Ydist is the player's height
    /// above child 2.
    /// </summary>
    float Zdist;
    float Ydist;
    public override void AfterUpdate()
    {
        CheackPlayerPostionToFollow();
    }

    public override void AfterReset()
    {
        flyMonsterLocalY = transform.GetChild(0).localPosition.y;
        isCanFollow = false;
        rangeIsCanFollow = false;
        firstInRangeIsCanFollow = true;
    }

    public override void PlayAttackSound()
    {
        UnityEngine.Random.Range(1, 4);
    }

    public override void SelectTriggerRange()
    {
        SetSelectColider(true);
        // Same road index uses the forward trigger and calls NotLookAt; a lower index uses the
        // other-side shape, a higher one the side shape.
        if (basicLeftRigthMovement.GetNowRoadIndex() == playerScript.GetComponent<BasicLeftRigthMovement>().GetNowRoadIndex())
        {
            attackTrigger.size = attackTriggerforwardSize;
            attackTrigger.center = attackTriggerforwardCenter;
            NotLookAt();
        }
        else if (basicLeftRigthMovement.GetNowRoadIndex() < playerScript.GetComponent<BasicLeftRigthMovement>().GetNowRoadIndex())
        {
            attackTrigger.size = attackTriggerOtherSideSize;
            attackTrigger.center = attackTriggerOtherSideCenter;
        }
        else
        {
            attackTrigger.size = attackTriggerSideSize;
            attackTrigger.center = attackTriggerSideCenter;
        }
    }

    private void CheackPlayerPostionToFollow()
    {
        Zdist = transform.position.z - playerScript.transform.position.z;
        Ydist = playerScript.transform.position.y - transform.GetChild(2).position.y;
        // Below 10 units this block is skipped, so rangeIsCanFollow keeps its last value.
        if (Zdist < followPlayerDistance && Zdist > 10f)
        {
            // Zero disables the height gate.
            if (canfollowPlayerHight == 0f)
            {
                rangeIsCanFollow = true;
            }
            else
            {
                if (firstInRangeIsCanFollow)
                {
                    if (Ydist <= canfollowPlayerHight)
                    {
                        firstInRangeIsCanFollow = false;
                        rangeIsCanFollow = true;
                    }
                    else
                    {
                        firstInRangeIsCanFollow = false;
                        rangeIsCanFollow = false;
                    }
                }
            }
        }

        // Following latches on only while the player is alive and child 0 is not below the floor;
        // once set it stays until the floor check below clears it.
        if (rangeIsCanFollow && Ydist >= followPlayerHight && transform.GetChild(0).localPosition.y >= flyMonsterLocalY - 1 && !playerScript.fallDie && !playerScript.crashDie)
        {
            isCanFollow = true;
        }
        // If child 0 sank below the floor, stop following and clamp it back to the floor.
        if (isCanFollow && transform.GetChild(0).localPosition.y < flyMonsterLocalY - 1)
        {
            isCanFollow = false;
            transform.GetChild(0).localPosition = new Vector3(transform.GetChild(0).localPosition.x, flyMonsterLocalY - 1, transform.GetChild(0).localPosition.z);
        }
        if (isCanFollow && monsterBlood > 0)
        {
            if (playerScript.transform.localPosition.y > flyMonsterLocalY - 1)
            {
                // Beyond 20 units, step toward the target height at a rate spread over the time
                // the player needs to cover Zdist - 20. Example: Zdist 40, speedBackup 10 gives
                // time 2; Ydist - followPlayerHight 4 and dt 0.02 give a = 4 / 2 * 0.02 = 0.04 per
                // frame.
                if (Zdist >= 20f)
                {
                    float time = (Zdist - 20f) / playerScript.roadFollower.speedBackup;
                    // Exactly 20 units gives zero time; 0.001 avoids dividing by zero, and the
                    // same floor keeps dt non-zero.
                    if (time == 0)
                    {
                        time = 0.001f;
                    }
                    float dt = Player.dt;
                    if (dt == 0)
                    {
                        dt = 0.001f;
                    }
                    float a = (Ydist - followPlayerHight) / time * dt;
                    transform.GetChild(0).localPosition = new Vector3(transform.GetChild(0).localPosition.x, transform.GetChild(0).localPosition.y + a, transform.GetChild(0).localPosition.z);
                    transform.GetChild(3).localPosition = new Vector3(transform.GetChild(3).localPosition.x, transform.GetChild(3).localPosition.y + a, transform.GetChild(3).localPosition.z);
                }
                else
                {
                    // Within 20 units both children snap straight to the player's local Y minus
                    // followPlayerHight.
                    transform.GetChild(0).localPosition = new Vector3(transform.GetChild(0).localPosition.x, playerScript.transform.localPosition.y - followPlayerHight, transform.GetChild(0).localPosition.z);
                    transform.GetChild(3).localPosition = new Vector3(transform.GetChild(3).localPosition.x, playerScript.transform.localPosition.y - followPlayerHight, transform.GetChild(3).localPosition.z);
                }
            }
            else if (transform.GetChild(0).localPosition.y > flyMonsterLocalY - 1)
            {
                float a;
                if (Zdist >= 20f)
                {
                    float time = (Zdist - 20f) / playerScript.roadFollower.speedBackup;
                    float dt = Player.dt;
                    if (time == 0)
                    {
                        time = 0.001f;
                    }
                    if (dt == 0)
                    {
                        dt = 0.001f;
                    }
                    a = (Ydist - followPlayerHight) / time * dt;
                }
                else
                {
                    // Within 20 units, the offset drops child 0 exactly onto the floor.
                    a = flyMonsterLocalY - 1 - transform.GetChild(0).localPosition.y;
                }
                transform.GetChild(0).localPosition = new Vector3(transform.GetChild(0).localPosition.x, transform.GetChild(0).localPosition.y + a, transform.GetChild(0).localPosition.z);
                transform.GetChild(3).localPosition = new Vector3(transform.GetChild(3).localPosition.x, transform.GetChild(3).localPosition.y + a, transform.GetChild(3).localPosition.z);
            }

        }
    }

    /// <summary>
    /// State and isfromPlayer are ignored; restarting the coroutine by name means repeated calls
    /// restart the two-second window, and it only starts on an active object.
    /// </summary>
    public override void CloseColliderWithDelay(MonsterState state, bool isfromPlayer = false)
    {
        if (gameObject.activeSelf)
        {
            StopCoroutine("DelayShowCllider");
            StartCoroutine("DelayShowCllider");
        }
    }

    IEnumerator DelayShowCllider()
    {
        attackTrigger.enabled = false;
        monsterTrigger.enabled = false;
        MonsterAttackMonsterTrigger.enabled = false;
        yield return new WaitForSeconds(2f);
        // Triggers come back only if the monster still has blood; otherwise they stay disabled.
        if (monsterBlood > 0)
        {
            attackTrigger.enabled = true;
            MonsterAttackMonsterTrigger.enabled = true;
            monsterTrigger.enabled = true;
        }
    }
}
