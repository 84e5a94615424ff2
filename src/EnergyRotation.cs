/*
 * Starts the pickup's rotation animation once, when the player comes within RotionJuli along z.
 * OnDisable stops it and clears the flag, so a pooled object can play it again.
 */
using UnityEngine;

public class EnergyRotation : PathAwareObject
{
    [SerializeField]
    private Animation CoinRotion;

    /// <summary>
    /// 旋转触发距离 z
    /// </summary>
    [SerializeField]
    private float RotionJuli = 80f;

    private float distenceZ;

    private bool isPlaying;

    void Update()
    {
        if (isPlaying)
        {
            return;
        }
        distenceZ = transform.position.z - Player.sharedPlayer().transform.position.z;
        if (distenceZ < RotionJuli)
        {
            CoinRotion.Play("EnergyRotation");
            isPlaying = true;
        }
    }

    void OnDisable()
    {
        CoinRotion.Stop();
        isPlaying = false;
    }
}
