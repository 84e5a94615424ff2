/*
 * Sets the render queue on this renderer's own material instance, so renderers sharing the
 * original material keep their queue. mMat is set only when this code made the copy itself, and
 * only that copy is destroyed in OnDestroy.
 */
using UnityEngine;

[AddComponentMenu("SetRenderQueue_NoInStance")]
public class SetRenderQueueBySingleInstance : MonoBehaviour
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
            if (null == renderer.material)
            {
                mMat = new Material(renderer.sharedMaterial);
                renderer.material = mMat;
            }

            // In Unity, reading renderer.material returns a material instance owned by this
            // renderer, so the queue change stays on that instance.
            renderer.material.renderQueue = renderQueue;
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
