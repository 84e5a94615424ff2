/*
 * Sets its GameObject's layer to targetLayer in whichever of Awake, Start or OnEnable the
 * refreshType field selects.
 */
using UnityEngine;

public class LayerRefreshTool : MonoBehaviour
{
    // 刷新方式
    private enum RefreshType
    {
        OnAwake,
        OnStart,
        OnEnable,
        
    }

    [SerializeField] private RefreshType refreshType;
    [SerializeField] private LayerEnum targetLayer;

    private void Awake()
    {
        if (refreshType == RefreshType.OnAwake)
        {
            RefreshLayer();
        }
    }
    
    private void Start()
    {
        if (refreshType == RefreshType.OnStart)
        {
            RefreshLayer();
        }
    }

    private void OnEnable()
    {
        if (refreshType == RefreshType.OnEnable)
        {
            RefreshLayer();
        }
    }
    
    public void RefreshLayer()
    {
        // Public, so callers can also reapply the layer at any time.
        BrireRel.UIViewEx.SetLayerEx(gameObject, (int)targetLayer);
    }
}
