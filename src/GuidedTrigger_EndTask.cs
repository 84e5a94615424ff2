/*
 * Reacts to trigger entries only when the entering object is named PlayerNoumenon.
 */
using UnityEngine;

public class GuidedTrigger_EndTask : MonoBehaviour
{
    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.name == "PlayerNoumenon")
        {
        }
    }
}
