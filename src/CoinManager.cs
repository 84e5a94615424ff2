/*
 * Spins a coin every frame and shows or hides its first child. A hide affects only coins that are
 * farther ahead of the player than the missile flight distance plus the coin road offset, so
 * nearer coins stay visible.
 */
using UnityEngine;

/// <summary>
/// 金币碰撞体类
/// </summary>
public class CoinManager : MonoBehaviour
{
    public float speed;

    private void Start()
    {
        NotificationCenter.DefaultCenter.AddObserver(this, JinXNotificationConstant.COIN_HIDE);
        NotificationCenter.DefaultCenter.AddObserver(this, JinXNotificationConstant.COIN_SHOW);
    }

    private void Update()
    {
        transform.localRotation *= Quaternion.Euler(0f, speed * Player.dt, 0f);
    }

    private void CoinShow()
    {
        transform.GetChild(0).gameObject.SetActive(true);
    }
    private void CoinHide()
    {
        // For example, nowZLength 270 and length 20 hide only coins more than 290 units ahead.
        if (transform.position.z - Player.sharedPlayer().transform.position.z > ToolManager.sharedToolManager.guidedMissileManager.nowZLength
                                                                   + ToolManager.sharedToolManager.guidedMissileManager.length)
        {
            transform.GetChild(0).gameObject.SetActive(false);
        }
    }

}
