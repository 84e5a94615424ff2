/*
 * At Start, gives this object's renderer material the inspector-set render queue, which is 3001
 * unless changed.
 */
using UnityEngine;

public class SetOtherRenderQueue : MonoBehaviour {
    public int renderQueue = 3001;
    private Material mMat;
	// Use this for initialization
	void Start () {
        gameObject.GetComponent<Renderer>().material.renderQueue = renderQueue;
    }
    private void OnDestroy()
    {
        if (mMat != null)
        {
            Destroy(mMat);
        }
        
    }
}
