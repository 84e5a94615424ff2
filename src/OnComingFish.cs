/*
 * Trigger callback that matches entering colliders whose object is named PlayerNoumenon.
 */
using UnityEngine;

public class OnComingFish : MonoBehaviour
{
    private Player playerScript; 

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.name == "PlayerNoumenon")
        {

        }
    }
}
