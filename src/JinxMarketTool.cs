/*
 * Caches its first child's first child on Start; InitItem has an empty body.
 */
using UnityEngine;

public class JinxMarketTool : MonoBehaviour
{
    private Transform gridContainer;

    private void Start()
    {
        gridContainer = transform.GetChild(0).GetChild(0);
    }

    public void InitItem()
    {
    }
}
