/*
 * Gives this object's renderer, or its particle system's renderer, its own copy of the shared
 * material with the chosen render queue, and destroys that copy along with the object.
 */
using UnityEngine;

public class SetRenderQueue : MonoBehaviour
{
    public int renderQueue = 3001;
    private Material mMat;

    void Start()
    {
        Renderer renderer = GetComponent<Renderer>();
        if (null == renderer)
        {
            ParticleSystem sys = GetComponent<ParticleSystem>();
            if (null != sys)
            {
                renderer = sys.GetComponent<Renderer>();
            }
        }

        if (null != renderer && null != renderer.sharedMaterial)
        {
            // Working on a copy keeps the queue change off every other renderer that shares the
            // original material.
            mMat = new Material(renderer.sharedMaterial);
            mMat.renderQueue = renderQueue;
            renderer.material = mMat;
        }
    }

    void OnDestroy()
    {
        if (null != mMat)
        {
            Destroy(mMat);
        }
    }
}
