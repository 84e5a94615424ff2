/*
 * Reacts to trigger entry by checking whether the entering object is named PlayerNoumenon.
 */
using DG.Tweening;
using UnityEngine;

public class BossModeEnter : MonoBehaviour
{
    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.name == "PlayerNoumenon")
        {
        }
    }
}
