/*
 * Gives this renderer its own material copy and sets its render queue once on wake. It exposes the
 * shader's _Alpha float as a property and destroys the copy together with the object.
 */
using UnityEngine;

public class IconCutOffBlendModifier : MonoBehaviour
{
    public int renderQueueNumber = 3010;

    public float alpha
    {
        get
        {
            if (mat == null)
            {
                mat = GetComponent<Renderer>().material;
            }

            return mat.GetFloat ("_Alpha");
        }
        set
        {
            mat.SetFloat ("_Alpha",value);
        }
    }

    Material mat;

	void Awake()
	{

        // Renderer.material returns a per-renderer instance, which is why OnDestroy destroys it
        // explicitly.
        mat = GetComponent<Renderer>().material;
        mat.renderQueue = renderQueueNumber;
	}

    protected virtual void OnDestroy()
    {
        Object.Destroy(mat);
        mat = null;
    }
}
