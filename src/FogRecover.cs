/*
 * A MonoBehaviour whose trigger handler is empty, so entering its trigger changes nothing.
 */
using UnityEngine;

public class FogRecover : MonoBehaviour
{
    ParticleSystem tianguang;
    void OnTriggerEnter(Collider other)
    {

    }
}
