/*
 * Tweens the material's _MainTex_ST from from to to. With the default values, halfway through the
 * offset x is 0.5 and the scale stays 1.
 */
using UnityEngine;

/// <summary>
/// 材质主贴图的缩放和偏移（_MainTex_ST：xy 缩放，zw 偏移）从 from 渐变到 to，用于流光贴图的滚动；
/// SetColor 设置同一材质的颜色
/// </summary>
public class TweenMaterialMainTexST : UITweener
{
    public Vector4 from = new Vector4(1f, 1f, 0f, 0f);
    public Vector4 to = new Vector4(1f, 1f, 1f, 0f);

    private Material mMat;

    private Material cachedMaterial
    {
        get
        {
            // A null result is not remembered, so the lookup runs again on the next access.
            if (mMat == null)
            {
                Renderer rend = GetComponent<Renderer>();
                if (rend != null)
                {
                    // Renderer.material returns a per-renderer copy, so changes made here do not
                    // touch the shared material.
                    mMat = rend.material;
                }
                else
                {
                    // Falls back to an NGUI widget's material when there is no Renderer.
                    UIWidget widget = GetComponent<UIWidget>();
                    mMat = widget != null ? widget.material : null;
                }
            }
            return mMat;
        }
    }

    protected override void OnUpdate(float factor, bool isFinished)
    {
        if (cachedMaterial != null)
        {
            cachedMaterial.SetVector("_MainTex_ST", Vector4.Lerp(from, to, factor));
        }
    }

    public void SetColor(Color color)
    {
        if (cachedMaterial != null)
        {
            cachedMaterial.color = color;
        }
    }
}
