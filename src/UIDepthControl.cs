/*
 * Lets a plain Renderer on the same GameObject, such as a particle effect, take part in an NGUI
 * panel's depth ordering and clipping as if it were a widget. Awake caches the renderer and gives
 * the widget a placeholder quad. When the widget is added to a panel, it registers with the
 * panel's render-queue manager. For two particle shaders it also switches the material to the
 * clipping variant for the panel's clip mode. SetRenderQueue pushes the queue and sorting order to
 * the renderer, then SetClip writes the panel's clip rectangle into a MaterialPropertyBlock.
 * Removal unregisters the widget, restores the shader and drops the block.
 */
using UnityEngine;
using DG.Tweening;

public class UIDepthControl : UIWidget, IUIDepthControl
{
    private Renderer mrenderer;
    /// <summary>
    /// Last queue value written, kept so material.renderQueue is set only when the value changes.
    /// </summary>
    public int RenderQueue_ReadOnly;
    private MaterialPropertyBlock mpropertyBlock;
    private Vector4 mPanelWorldClipRegion;
    private string shaderStartName;
    /// <summary>
    /// True only while OnAddToPanel has swapped in a clipping shader, so OnRemoveFromPanel knows to
    /// restore the base shader.
    /// </summary>
    private bool isPartical = false;

    private MaterialPropertyBlock propertyBlock
    {
        get
        {
            if(mpropertyBlock == null)
            {
                // The block is created lazily and only for clipping panels, so the getter returns
                // null otherwise. The nested read of propertyBlock returns the field just assigned
                // and seeds it with the renderer's current block.
                if(panel.hasClipping)
                {
                    mpropertyBlock = new MaterialPropertyBlock();
                    mrenderer.GetPropertyBlock(propertyBlock);
                }
            }
            return mpropertyBlock;
        }
        set
        {
            mpropertyBlock = value;
        }
    }

    public override Material material
    {
        get
        {
            if (base.material == null)
            {
                // At play time an unset material is taken from renderer.material, which gives the
                // renderer its own material instance.
                if (Application.isPlaying)
                {
                    mrenderer = this.gameObject.GetComponent<Renderer>();
                    if (mrenderer != null && mrenderer.material != null)
                        material = mrenderer.material;
                }
            }
            return base.material;
        }
        set
        {
            base.material = value;
        }
    }

    private Material ShareMaterial
    {
        get
        {
            // Reads the shared asset without creating an instance, and gives null when there is no
            // renderer.
            if (mrenderer != null && mrenderer.sharedMaterial != null)
                return mrenderer.sharedMaterial;
            return null;
        }
    }

    public UIDrawCall DrawCall {
        get
        {
            return drawCall;
        }
    }

    protected override void Awake()
    {
        base.Awake();
        mrenderer = this.gameObject.GetComponent<Renderer>();
        CreatGem();
    }

    private void CreatGem()
    {
        // Four vertices, four UVs and four white colours are added together, so the widget's
        // geometry holds one quad with matching counts.
        mChanged = false;
        fillGeometry = false;
        geometry.verts.Add(new Vector3(1f, 0f, 0f));
        geometry.verts.Add(new Vector3(2f, 0f, 0f));
        geometry.verts.Add(new Vector3(3f, 0f, 0f));
        geometry.verts.Add(new Vector3(4f, 0f, 0f));
        geometry.ApplyTransform(Matrix4x4.identity, false);
        geometry.uvs.Add(Vector2.zero);
        geometry.uvs.Add(Vector2.up);
        geometry.uvs.Add(Vector2.one);
        geometry.uvs.Add(Vector2.right);
        geometry.cols.Add(Color.white);
        geometry.cols.Add(Color.white);
        geometry.cols.Add(Color.white);
        geometry.cols.Add(Color.white);
    }

    protected override void OnDestroy()
    {
        RemoveFromPanel();
    }

    public override void OnAddToPanel(UIPanel PUIPanel)
    {
        PUIPanel.AddUIRenderQueueManage(this);

        isPartical = false; //关掉粒子特效剪裁
        // Reading material here can also fill mrenderer, which ShareMaterial needs on the next
        // line.
        if (material != null)
        {
            shaderStartName = ShareMaterial.name;
            shaderStartName = shaderStartName.Replace("(Instance)", "");    //shader偷偷加的(Instance)要删掉

            shaderStartName = shaderStartName.Replace(" (SoftClip)", "");
            // Example: "Hidden/Unlit/mAdditive 1" loses " 1" here and then its 7-character
            // "Hidden/" prefix, leaving "Unlit/mAdditive", which matches the check below.
            shaderStartName = shaderStartName.Replace(" 1", "");
            shaderStartName = shaderStartName.Replace(" (TextureClip)", "");
            if (shaderStartName.StartsWith("Hidden/"))
            {
                shaderStartName = shaderStartName.Substring(7);
            }

            if (shaderStartName == "Unlit/mAlpha Blended" || shaderStartName == "Unlit/mAdditive")
            {
                isPartical = true; //开启特效粒子剪裁
                if (PUIPanel != null && PUIPanel.clipping == UIDrawCall.Clipping.TextureMask)
                {
                    material.shader = Shader.Find("Hidden/" + shaderStartName + " (TextureClip)");
                }
                else if (PUIPanel.clipping == UIDrawCall.Clipping.SoftClip)
                {
                    // The string concatenation builds the name with " 1", e.g.
                    // "Hidden/Unlit/mAlpha Blended 1".
                    material.shader = Shader.Find("Hidden/" + shaderStartName + " " + 1);
                    if (shader == null)
                        shader = Shader.Find(shaderStartName + " " + 1);
                    if (shader == null)
                        material.shader = Shader.Find(shaderStartName + " (SoftClip)");
                }
                else
                {
                    // Other clip modes put back the base shader by its normalized name.
                    material.shader = Shader.Find(shaderStartName);
                }
            }
        }
    }

    public override void OnRemoveFromPanel(UIPanel PUIPanel)
    {
        PUIPanel.RemoveUIRenderQueue(this);
        // Undoes the shader swap made in OnAddToPanel.
        if (isPartical)
        {
            isPartical = false;
            material.shader = Shader.Find(shaderStartName);
        }
        if (propertyBlock != null)
        {
            propertyBlock.Clear();
            Debug.Log("OnRemoveFromPanel");
            // Nulling the block makes SetClip build a fresh one after the next add to a panel.
            propertyBlock = null;
        }
    }

    public void SetRenderQueue(int PrenderLayer, int PrenderQueue)
    {
        if (mrenderer == null || material == null)
            return;

        // Only values that differ from the cached ones are written to the renderer. The clip data
        // is refreshed on every call.
        if (RenderQueue_ReadOnly != PrenderQueue)
        {
            RenderQueue_ReadOnly = PrenderQueue;
            material.renderQueue = RenderQueue_ReadOnly;
        }
        if (renderLayer != PrenderLayer)
        {
            renderLayer = PrenderLayer;
            // renderLayer starts at -9999, so the first call writes sortingOrder unless that
            // sentinel is passed.
            mrenderer.sortingOrder = renderLayer;
        }
        SetClip();
    }

    //剪裁走组件
    private void SetClip()
    {
        if (panel.clipping == UIDrawCall.Clipping.None || panel.clipping == UIDrawCall.Clipping.ConstrainButDontClip)
        {
            return;
        }
        if (panel.clipping == UIDrawCall.Clipping.SoftClip)
        {
            // The first call only creates the block and returns, so clip values first reach the
            // renderer on the next SetRenderQueue.
            if (propertyBlock == null)
            {
                propertyBlock = new MaterialPropertyBlock();
                return;
            }

            Vector4 panelWorldClipRegion = GetPanelClipWorldInfo(panel.gameObject, panel.finalClipRegion);
            // 1000 stays when a softness axis is zero. Otherwise, a 200-wide region with softness
            // 10 gives 200*0.5/10 = 10.
            Vector2 clipArgs = new Vector2(1000, 1000);
            if (panel.clipSoftness.x > 0f)
            {
                clipArgs.x = panel.finalClipRegion.z * 0.5f / panel.clipSoftness.x;
            }
            if (panel.clipSoftness.y > 0f)
            {
                clipArgs.y = panel.finalClipRegion.w * 0.5f / panel.clipSoftness.y;
            }

            mPanelWorldClipRegion = panelWorldClipRegion;

            propertyBlock.SetVector(ShaderID_ClipRange0, mPanelWorldClipRegion);
            propertyBlock.SetVector(ShaderID_ClipArgs0, new Vector4(clipArgs.x, clipArgs.y, 0f, 0f));

            mrenderer.SetPropertyBlock(propertyBlock);
            return;
        }
        if (panel.clipping == UIDrawCall.Clipping.TextureMask)
        {
            if (propertyBlock == null)
            {
                propertyBlock = new MaterialPropertyBlock();
                return;
            }

            // Cleared first, so only the clip range and texture set below remain in the block.
            propertyBlock.Clear();

            Vector4 panelWorldClipRegion = GetPanelClipWorldInfo(panel.gameObject, panel.finalClipRegion);

            // changed is always true, so the block is rewritten and applied on every call.
            bool changed = true;
            if (changed)
            {
                mPanelWorldClipRegion = panelWorldClipRegion;

                propertyBlock.SetVector(ShaderID_ClipRange0, mPanelWorldClipRegion);
                propertyBlock.SetTexture(ShaderID_ClipTex, panel.clipTexture);

                mrenderer.SetPropertyBlock(propertyBlock);
            }
        }
    }




    //纹理剪裁
    private Vector2 GetClipOffset(in Vector4 clipRegion, in Vector2 tiling)
    {
        float rootScale = panel.root.transform.localScale.x;
        Vector2 panelPosition = panel.transform.position;
        // The Vector4-to-Vector2 conversion keeps only the region centre x and y.
        Vector2 scaledOffset = clipRegion * rootScale;
        Vector2 worldOffset = new Vector2(panelPosition.x + scaledOffset.x, panelPosition.y + scaledOffset.y);
        return new Vector2(worldOffset.x * tiling.x, worldOffset.y * tiling.y);
    }

    private Vector2 GetClipTiling(in Vector4 clipRegion)
    {
        Vector2 rootScale = panel.root.transform.localScale;
        Vector2 result;
        // One over the scaled size, e.g. root scale 0.5 and width 400 give 1/200 = 0.005. A zero
        // size gives infinity.
        result.x = 1f / (rootScale.x * clipRegion.z);
        result.y = 1f / (rootScale.y * clipRegion.w);
        return result;
    }

    private Vector4 GetClipArea(in Vector4 clipRegion)
    {
        // Converts centre and size to min and max corners, e.g. centre (0,0) and size (200,100)
        // give (-100,-50,100,50).
        Vector4 localArea = new Vector4
        {
            x = clipRegion.x - clipRegion.z / 2f,
            y = clipRegion.y - clipRegion.w / 2f,
            z = clipRegion.x + clipRegion.z / 2f,
            w = clipRegion.y + clipRegion.w / 2f
        };
        // The corners are scaled by the root scale and shifted by the panel's offset from the
        // root.
        Vector3 panelOffset = panel.transform.position - base.root.transform.position;
        float x = base.root.transform.localScale.x;
        float y = base.root.transform.localScale.y;
        return new Vector4
        {
            x = panelOffset.x + localArea.x * x,
            y = panelOffset.y + localArea.y * y,
            z = panelOffset.x + localArea.z * x,
            w = panelOffset.y + localArea.w * y
        };
    }

    private static Vector4 originClipArea = new Vector4(-1, -1, 1, 1);
    /// <summary>
    /// Shader property IDs are looked up once and shared by all instances.
    /// </summary>
    private static int ShaderID_ClipTex = Shader.PropertyToID("_ClipTex");
    private static int ShaderID_ClipRange0 = Shader.PropertyToID("_ClipRange0");
    private static int ShaderID_ClipArgs0 = Shader.PropertyToID("_ClipArgs0");

    private int renderLayer = -9999;

    /// <summary>
    /// Maps the clip rectangle so that worldPos * zw + xy gives -1 to 1 across it. Example: panel
    /// at (10,20), scale 1 and region (0,0,200,100) give half sizes (100,50) and the result
    /// (-0.1,-0.4,0.01,0.02). A zero width or height divides by zero.
    /// </summary>
    private Vector4 GetPanelClipWorldInfo(GameObject ClipGobj, Vector4 ClipRange)
    {
        Vector2 ClipTrans = ClipGobj.transform.position;  //panel: X-cent	Y-cent Z-图片宽度 W-图片高度（xy的位置=ui.transform.postion + xy）

        Vector2 offset = new Vector2(ClipRange.x * ClipGobj.transform.lossyScale.x, ClipRange.y * ClipGobj.transform.lossyScale.y);

        Vector2 ClipOffset = new Vector2(ClipTrans.x + offset.x, ClipTrans.y + offset.y);

        Vector4 ClipPosInfo = ClipRange;
        ClipPosInfo.z *= 0.5f * ClipGobj.transform.lossyScale.x;
        ClipPosInfo.w *= 0.5f * ClipGobj.transform.lossyScale.y;

        ClipPosInfo.x = ClipOffset.x;
        ClipPosInfo.y = ClipOffset.y;

        return new Vector4(-ClipPosInfo.x / ClipPosInfo.z, -ClipPosInfo.y / ClipPosInfo.w, 1f / ClipPosInfo.z, 1f / ClipPosInfo.w);
    }
}
