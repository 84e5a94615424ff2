/*
 * Flies a missile forward along world Z at a fixed speed while gravity pulls it down, timed by
 * Player.dt. MissileEmission detaches the missile from its parent and starts the flight. Once y
 * drops below zero, MissleBomb stops the flight, hides the first child and posts that child's
 * position under the key bombPostion.
 */
using UnityEngine;
using System.Collections;

public class MissileController : MonoBehaviour
{

    public float emissionZSpeed = 40;

    public float gravity = -20;
    float velocityY = 0;

    bool isStartedEmission = false;

    float dt;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if (isStartedEmission)
        {
            dt = Player.dt;

            // The check runs before the move, so the missile still moves once more in the frame it
            // explodes.
            if (transform.position.y < 0)
            {
                MissleBomb();
            }

            transform.position += new Vector3(0, 0, emissionZSpeed * dt);

            // Vertical speed builds up each frame, so with gravity at -20 the missile falls 20
            // units per second faster for every second of flight.
            velocityY += gravity * dt;
            transform.position = new Vector3(transform.position.x, transform.position.y + velocityY * dt, transform.position.z);
        }
    }

    /// <summary>
    /// 导弹出射
    /// </summary>
    public void MissileEmission()
    {
        // Once detached, later position changes are no longer carried along by the parent's
        // movement.
        transform.parent = null;
        isStartedEmission = true;
        velocityY = 0;
    }

    /// <summary>
    /// 导弹爆炸
    /// </summary>
    public void MissleBomb()
    {
        isStartedEmission = false;
        transform.GetChild(0).gameObject.SetActive(false);
        Hashtable hashTable = new Hashtable();
        hashTable.Add("bombPostion", transform.GetChild(0).position);
        NotificationCenter.DefaultCenter.PostNotification(this, JinXNotificationConstant.JINX_IN_GUIDED_MISSILE_RANGE_MONTSER, hashTable);

    }
}
