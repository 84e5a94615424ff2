/*
 * Gives this object's renderer, or its particle system's renderer, its own copies of each material
 * with renderQueue set to a fixed value (3001 by default). Start applies this once, and LateUpdate
 * repeats it every frame only while isNeedLateUpdate is true.
 */
using UnityEngine;

public class SetMeterialsRenderQueues : MonoBehaviour
{
    public int renderQueue = 3001;
    private Material[] mMats;

    private bool isNeedLateUpdate = false;

    void Start()
    {
        SetRendern();
    }

    void SetRendern()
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

        if (null != renderer && null != renderer.sharedMaterials)
        {
            mMats = new Material[renderer.materials.Length];
            for (int i = 0; i < renderer.sharedMaterials.Length; i++)
            {
                // Each material is cloned before its queue is changed, and the array is assigned
                // back so the renderer uses the clones.
                mMats[i] = Instantiate(renderer.materials[i]);
                mMats[i].renderQueue = renderQueue;
            }

            renderer.materials = mMats;
        }
    }

    private void LateUpdate()
    {
        if (isNeedLateUpdate)
        {
            SetRendern();
        }
    }

    void OnDestroy()
    {
        if (null != mMats)
        {
            mMats = null;
        }
    }
}
