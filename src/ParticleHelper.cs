/*
 * Restarts each ParticleSystem found on a GameObject or its children by stopping it, then playing
 * it again.
 */
using UnityEngine;

public class ParticleHelper
{   
    public static void ResetAllParticles(GameObject obj)
    {
        foreach (var ps in obj.GetComponentsInChildren<ParticleSystem>())
        {
            ps.Stop();
            ps.Play();
        }

    }
}
