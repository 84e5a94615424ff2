/*
 * Trigger that checks for the player body by name; the matching branch is empty.
 */
using UnityEngine;

public class SmallSceneSwitcher : MonoBehaviour
{
    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.name == "PlayerNoumenon")
        {
        }
    }
}
