/*
 * Re-enables the attached BoxCollider whenever this object is enabled, then checks each collider
 * entering the trigger by its object name.
 */
using UnityEngine;

public class GuideTriggerEnterfever : MonoBehaviour
{
    public Player curPlay
    {
        get
        {
            return Player.sharedPlayer();
        }
    }

    void OnEnable()
    {
        transform.GetComponent<BoxCollider>().enabled = true;
    }

    private void OnTriggerEnter(Collider other)
    {
        // The comparison is exact and case-sensitive on the GameObject name.
        if (other.gameObject.name == "PlayerNoumenon")
        {
        }
    }
}
