/*
 * Trigger handler that matches colliders whose object is named PlayerNoumenon.
 */
using UnityEngine;

public class FeverFudaoEnd : MonoBehaviour
{
    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.name == "PlayerNoumenon")
        {
        }
    }
}
