/*
 * Runs the guided missile tool in timed stages. OnGuideMissile places a random coin road ahead of
 * and above the player, hides far coins and starts a coroutine. That coroutine attaches a pooled
 * missile, pauses the player for missileComeTime, then lifts the player to coin height over the
 * time needed to cover length, moves it to the middle lane and shields it. When the lift ends,
 * control returns with lane bound 1, speed becomes guideMissileSpeed and duration starts at 0.
 * Update counts duration up and, at totalTime, restores movement, lanes, speed and coins and fires
 * the missile.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// 这个类接收飞弹道具开启通知，开始进行导弹相应的逻辑处理
/// </summary>
public class GuidedMissileManager : MonoBehaviour
{
    /// <summary>
    /// 道具持续时间
    /// </summary>
    float duration = -1;
    /// <summary>
    /// Seconds of flight elapsed; -1 means no flight is being timed, and Update does nothing while
    /// it is negative.
    /// </summary>
    float totalTime = 6;
    GameObject missile;
    float missileComeTime = 1;
    /// <summary>
    /// Distance along z of the coin road ahead of the player, which is also the ground covered
    /// during the lift.
    /// </summary>
    public float length = 20f;
    public float coinHeigth = 15f;
    public float guideMissileSpeed = 45f;
    /// <summary>
    /// Set to guideMissileSpeed times totalTime; CoinManager hides coins beyond this plus length.
    /// </summary>
    public float nowZLength;
    public List<GameObject> coinRoadList;
    /// <summary>
    /// The coinRoadList entry in use; Update moves this same entry away when the flight ends.
    /// </summary>
    int index;
    /// <summary>
    /// Road speed saved when the flight starts and restored when it ends.
    /// </summary>
    float lastSpeed;

    // Use this for initialization
    void Start()
    {
        totalTime = JinxServiceFactory.SharedJinxServiceFactory().GetToolService().GetInGameToolDuration(JINX_TOOL_TYPE.FLY_MISSILE);
    }

    // Update is called once per frame
    void Update()
    {
        if (duration >= 0 && Player.sharedPlayer().alive)
        {
            if (ToolManager.sharedToolManager.inGuidedMissile == true)
            {
                // Time counts only while inGuidedMissile is set and the player is alive, and it is
                // scaled by clockScale.
                duration += Time.deltaTime * Player.sharedPlayer().clockScale;
                if (duration >= totalTime)
                {
                    duration = -1;
                    ToolManager.sharedToolManager.inGuidedMissile = false;
                    Player.sharedPlayer().basicMovement.SetOnlyZAxisMove(false);
                    Player.sharedPlayer().basicMovement.SetGravityToNormal();
                    Player.sharedPlayer().basicLeftRigthMovement.SetLeftRigthBund(3);
                    if(missile != null)
                    {
                        missile.GetComponent<MissileController>().MissileEmission();
                    }
                    // Moves the used coin road out of play rather than returning it to a pool.
                    coinRoadList[index].transform.position = new Vector3(-9999, -9999, -9999);
                    NotificationCenter.DefaultCenter.PostNotification(this, JinXNotificationConstant.COIN_SHOW);
                    Player.sharedPlayer().basicMovement.roadFollower.speed = lastSpeed;
                }
            }
        }
    }

    public void OnGuideMissile()
    {
        totalTime = JinxServiceFactory.SharedJinxServiceFactory().GetToolService().GetInGameToolDuration(JINX_TOOL_TYPE.FLY_MISSILE);
        ToolManager.sharedToolManager.inGuidedMissile = true;
        nowZLength = guideMissileSpeed * totalTime;
        // With 4 roads the draw runs from 0 to 2999, so index is 0, 1 or 2.
        index = UnityEngine.Random.Range(0, (coinRoadList.Count - 1) * 1000) / 1000;
        // The road is placed coinHeigth above and length ahead of the player, where the lift ends.
        coinRoadList[index].transform.position = Player.sharedPlayer().transform.position + new Vector3(0, coinHeigth, length);
        NotificationCenter.DefaultCenter.PostNotification(this, JinXNotificationConstant.COIN_HIDE);
        // Started by name, so it can be stopped with StopCoroutine and the same name.
        StartCoroutine("PlayMissleComingAnimation");
    }

    private IEnumerator PlayMissleComingAnimation()
    {
        ObjectPool.DefaultObjectPool.GetObjectFromPool("Missile", (gameobject) =>
        {
            missile = gameobject;
            missile.transform.parent = Player.sharedPlayer().transform;
            missile.transform.localScale = Vector3.one;
            missile.transform.localPosition = new Vector3(0, -1.5f, 0f);
            missile.SetActive(true);
        });
        Player.sharedPlayer().basicMovement.PauseMove();
        yield return new WaitForSeconds(missileComeTime);
        Player.sharedPlayer().basicMovement.ReStartMove();
        // The time to cover length at the current road speed; length 20 at speed 10 gives 2
        // seconds, which drives the lift, the lane change and the delayed start.
        float jumpTime = length / Player.sharedPlayer().basicMovement.roadFollower.speed;
        Player.sharedPlayer().basicMovement.JumpWithOutGravity(Player.sharedPlayer().transform.localPosition.y + coinHeigth, jumpTime);
        Player.sharedPlayer().basicLeftRigthMovement.SetToMiddleSlow(jumpTime);
        Player.sharedPlayer().isControl = false;
        Player.sharedPlayer().basicMovement.transform.localPosition += new Vector3(0, 1.5f, 0);
        // The shield covers 3 seconds plus the lift plus the flight, so jumpTime 2 and totalTime 6
        // give 11 seconds.
        ToolManager.sharedToolManager.jinxShield.OnShield(3.0f + jumpTime + totalTime, true);
        StartCoroutine(DelayToSetGuideMissileStart(jumpTime));
    }

    private IEnumerator DelayToSetGuideMissileStart(float time)
    {
        yield return new WaitForSeconds(time);
        Player.sharedPlayer().isControl = true;
        Player.sharedPlayer().basicLeftRigthMovement.SetLeftRigthBund(1);
        // Starting duration here, not in OnGuideMissile, keeps the pause and the lift out of the
        // timed flight.
        duration = 0;
        // The speed must be saved before it is overwritten on the next line.
        lastSpeed = Player.sharedPlayer().basicMovement.roadFollower.speed;
        Player.sharedPlayer().basicMovement.roadFollower.speed = guideMissileSpeed;
    }

    public float GetDuration()
    {
        return duration;
    }

    public void KillGuidedMissile()
    {
        // Pushing duration past totalTime makes the next Update that is allowed to count run the
        // normal ending; nothing changes when no flight is being timed.
        if (duration >= 0)
            duration = totalTime + 1;
    }
}
