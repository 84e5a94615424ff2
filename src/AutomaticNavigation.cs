/*
 * A MonoBehaviour whose only method, LaunchRay, has an empty body.
 */
using UnityEngine;

public class AutomaticNavigation : MonoBehaviour
{
    void LaunchRay()
    {
     
    }
}
