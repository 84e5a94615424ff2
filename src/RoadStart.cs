/*
 * Trigger handler that detects an entering RoadFollower but takes no action.
 */
using UnityEngine;

public class RoadStart : MonoBehaviour
{
    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.GetComponent<RoadFollower>())
        {

        }
    }
}
