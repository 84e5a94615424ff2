/*
 * Static helpers that find each renderer's material and write shader properties on it: rim min and
 * max, rim color, rim direction, a _QOffset vector, color, tint and main texture. Methods that
 * take a GameObject walk every MeshRenderer and SkinnedMeshRenderer beneath it, including inactive
 * ones where true is passed, and hand each renderer to a per-renderer setter. Every setter checks
 * HasProperty before writing, so shaders that lack a property are skipped without error. Reading
 * Renderer.material, as most paths do, gives the renderer its own material instance instead of
 * editing the shared asset.
 */
using UnityEngine;

public static class ExRender
{
    /// <summary>
    /// Renderer.material returns the renderer's own instance, creating it on first access; the
    /// shared material is the fallback when that comes back null.
    /// </summary>
    public static Material GetMaterial(Renderer render)
    {
        if (render.material == null)
        {
            return render.sharedMaterial;
        }
        else
        {
            return render.material;
        }
    }

    /// <summary>
    /// With isCur false, the default and the value used by every call in this class, this only
    /// returns GetMaterial(render). With isCur true and a found material that differs from
    /// render.material, the current instance is destroyed and a copy of the found material is
    /// assigned, but the found material is still what is returned, not the new copy.
    /// </summary>
    public static Material GetCurMaterial(Renderer render, bool isCur = false)
    {
        Material curMaterial = GetMaterial(render);

        if (isCur && curMaterial != render.material)
        {
            if (render.material != null)
            {
                GameObject.Destroy(render.material);
                render.material = null;
            }
            if (curMaterial != null)
            {
                render.material = new Material(curMaterial);
            }
        }

        return curMaterial;
    }

    /// <summary>
    /// Writes _RimMin and _RimMax; both default to 1.
    /// </summary>
    public static void ResetRIM(Renderer render, float min = 1.0f, float max = 1.0f)
    {
        var curMaterial = GetCurMaterial(render);
        if (curMaterial != null)
        {
            if (curMaterial.HasProperty("_RimMin"))
            {
                curMaterial.SetFloat("_RimMin", min);
            }
            if (curMaterial.HasProperty("_RimMax"))
            {
                curMaterial.SetFloat("_RimMax", max);
            }
        }
    }

    /// <summary>
    /// Passing true to GetComponentsInChildren includes inactive children, so hidden parts are
    /// updated as well.
    /// </summary>
    public static void ResetRIM(GameObject gobj, float min = 1.0f, float max = 1.0f)
    {

        MeshRenderer[] meshRenderer = gobj.GetComponentsInChildren<MeshRenderer>(true);
        if (meshRenderer != null && meshRenderer.Length > 0)
        {
            int length = meshRenderer.Length;
            for (int i = 0; i < length; i++)
            {
                ResetRIM(meshRenderer[i], min, max);
            }
        }

        SkinnedMeshRenderer[] skinnedMeshRenderer = gobj.GetComponentsInChildren<SkinnedMeshRenderer>(true);
        if (skinnedMeshRenderer != null && skinnedMeshRenderer.Length > 0)
        {
            int length = skinnedMeshRenderer.Length;
            for (int i = 0; i < length; i++)
            {
                ResetRIM(skinnedMeshRenderer[i], min, max);
            }
        }
    }

    public static void ResetRIMColor(GameObject gobj, Color _curcolor)
    {
        MeshRenderer[] meshRenderer = gobj.GetComponentsInChildren<MeshRenderer>(true);
        if (meshRenderer != null && meshRenderer.Length > 0)
        {
            int length = meshRenderer.Length;
            for (int i = 0; i < length; i++)
            {
                SetRIMColor(meshRenderer[i], _curcolor);
            }
        }

        SkinnedMeshRenderer[] skinnedMeshRenderer = gobj.GetComponentsInChildren<SkinnedMeshRenderer>(true);
        if (skinnedMeshRenderer != null && skinnedMeshRenderer.Length > 0)
        {
            int length = skinnedMeshRenderer.Length;
            for (int i = 0; i < length; i++)
            {
                SetRIMColor(skinnedMeshRenderer[i], _curcolor);
            }
        }
    }

    public static void SetRIMColor(Renderer render, Color _curcolor)
    {
        var curMaterial = GetCurMaterial(render);
        if (curMaterial != null)
        {

            if (curMaterial.HasProperty("_RimColor"))
            {
                curMaterial.SetColor("_RimColor", _curcolor);
            }
        }
    }

    public static void ResetQOffset(GameObject gobj, Vector4 _offest)
    {
        MeshRenderer[] meshRenderer = gobj.GetComponentsInChildren<MeshRenderer>(true);
        if (meshRenderer != null && meshRenderer.Length > 0)
        {
            int length = meshRenderer.Length;
            for (int i = 0; i < length; i++)
            {
                SetQOffset(meshRenderer[i], _offest);
            }
        }

        SkinnedMeshRenderer[] skinnedMeshRenderer = gobj.GetComponentsInChildren<SkinnedMeshRenderer>(true);
        if (skinnedMeshRenderer != null && skinnedMeshRenderer.Length > 0)
        {
            int length = skinnedMeshRenderer.Length;
            for (int i = 0; i < length; i++)
            {
                SetQOffset(skinnedMeshRenderer[i], _offest);
            }
        }
        // Particle systems also receive the offset through the Renderer on their own GameObject;
        // any without one are skipped.
        ParticleSystem[] partics = gobj.GetComponentsInChildren<ParticleSystem>(true);
        if (partics != null && partics.Length > 0)
        {
            int length = partics.Length;
            for (int i = 0; i < length; i++)
            {
                if (partics[i].GetComponent<Renderer>() != null)
                {
                    SetQOffset(partics[i].GetComponent<Renderer>(), _offest);
                }
            }
        }

    }

    public static void SetQOffset(Renderer render, Vector4 _offest)
    {
        var curMaterial = GetCurMaterial(render);
        if (curMaterial != null)
        {

            if (curMaterial.HasProperty("_QOffset"))
            {
                curMaterial.SetVector("_QOffset", _offest);
            }
        }
    }

    /// <summary>
    /// For each child mesh and skinned mesh renderer, swaps the shader on its instance material and
    /// sets rim min, max and direction, then sets the rim color.
    /// </summary>
    public static void ResetShaderAndRim(GameObject gobj, Shader _needshader, Vector4 RimDirection, Color _rimcolor, float min = 1.0f, float max = 1.0f)
    {
        MeshRenderer[] meshRenderer = gobj.GetComponentsInChildren<MeshRenderer>(true);
        if (meshRenderer != null && meshRenderer.Length > 0)
        {
            int length = meshRenderer.Length;
            for (int i = 0; i < length; i++)
            {
                var temMeshRender = meshRenderer[i];
                ResetShaderRIMForPrive(temMeshRender, _needshader, RimDirection, min, max);
                SetRIMColorForInstance(temMeshRender, _rimcolor);

            }
        }

        SkinnedMeshRenderer[] skinnedMeshRenderer = gobj.GetComponentsInChildren<SkinnedMeshRenderer>(true);
        if (skinnedMeshRenderer != null && skinnedMeshRenderer.Length > 0)
        {
            int length = skinnedMeshRenderer.Length;
            for (int i = 0; i < length; i++)
            {
                var tmeSkin = skinnedMeshRenderer[i];

                ResetShaderRIMForPrive(tmeSkin, _needshader, RimDirection, min, max);

                SetRIMColorForInstance(tmeSkin, _rimcolor);

            }
        }
    }

    public static void ResetShaderRIMForPrive(Renderer render, Shader _needshader, Vector4 RimDirection, float min = 1.0f, float max = 1.0f)
    {
        // With one argument this binds to the one-parameter overload, which returns
        // render.material, because C# prefers a candidate that needs no omitted optional argument.
        var NewMaterial = GetNewMaterialForInstance(render);
        if (NewMaterial != null)
        {
            // The shader is swapped before the HasProperty checks, so those checks test the new
            // shader's properties, not the old one's.
            NewMaterial.shader = _needshader;
            if (NewMaterial.HasProperty("_RimMin"))
            {
                NewMaterial.SetFloat("_RimMin", min);
            }
            if (NewMaterial.HasProperty("_RimMax"))
            {
                NewMaterial.SetFloat("_RimMax", max);
            }
            if (NewMaterial.HasProperty("_RimDir"))
            {
                NewMaterial.SetVector("_RimDir", RimDirection);
            }
        }
    }
    public static void SetRIMColorForInstance(Renderer render, Color _curcolor)
    {
        var NewMaterial = GetNewMaterialForInstance(render);
        if (NewMaterial != null)
        {

            if (NewMaterial.HasProperty("_RimColor"))
            {
                NewMaterial.SetColor("_RimColor", _curcolor);
            }
        }
    }

    /// <summary>
    /// Same steps as GetCurMaterial; it is reached only when isCur is passed explicitly, because a
    /// one-argument call resolves to the overload below.
    /// </summary>
    public static Material GetNewMaterialForInstance(Renderer render, bool isCur = false)
    {
        Material curMaterial = GetMaterial(render);

        if (isCur && curMaterial != render.material)
        {
            if (render.material != null)
            {
                GameObject.Destroy(render.material);
                render.material = null;
            }
            if (curMaterial != null)
            {
                render.material = new Material(curMaterial);
            }
        }

        return curMaterial;
    }
    public static Material GetNewMaterialForInstance(Renderer render)
    {
        return render.material;
    }

    /// <summary>
    /// Sets the material's main color, then writes _Color and _TintColor explicitly when the shader
    /// declares them; the Color32 converts to Color implicitly.
    /// </summary>
    public static void SetMaterialColor(Material NeedChangeMaterial, Color32 ChangeColor32)
    {
        NeedChangeMaterial.color = ChangeColor32;
        if (NeedChangeMaterial.HasProperty("_Color"))
        {
            NeedChangeMaterial.SetColor("_Color", ChangeColor32);
        }
        if (NeedChangeMaterial.HasProperty("_TintColor"))
        {
            NeedChangeMaterial.SetColor("_TintColor", ChangeColor32);
        }
    }

    /// <summary>
    /// A null model is ignored. No includeInactive flag is passed here, so only active children are
    /// searched. Renderer.materials returns instance copies, so shared assets are left unchanged.
    /// </summary>
    public static void SetModelColor(GameObject gobModel, Color32 NeedColor)
    {
        if (gobModel == null)
        {
            return;
        }

        SkinnedMeshRenderer[] SkinMeshRender = gobModel.GetComponentsInChildren<SkinnedMeshRenderer>();
        MeshRenderer[] MeshRender = gobModel.GetComponentsInChildren<MeshRenderer>();

        foreach (SkinnedMeshRenderer Render in SkinMeshRender)
        {
            Material[] Mat = Render.materials;
            // Skinned mesh materials get Material.color with no property check, while the mesh
            // renderer loop below writes only _Color and _TintColor where they exist.
            foreach (Material TheMan in Mat)
            {
                TheMan.color = NeedColor;
            }
        }

        foreach (MeshRenderer Render in MeshRender)
        {
            Material[] Mat = Render.materials;
            for (int i = 0; i < Mat.Length; ++i)
            {
                if (Mat[i].HasProperty("_Color"))
                {
                    Mat[i].SetColor("_Color", NeedColor);
                }
                if (Mat[i].HasProperty("_TintColor"))
                {
                    Mat[i].SetColor("_TintColor", NeedColor);
                }
            }
        }
    }
    /// <summary>
    /// Does nothing when the shader has no _MainTex.
    /// </summary>
    public static void SetMainTextcure(Material needChageMaterial, Texture chageTexture)
    {
        if (needChageMaterial.HasProperty("_MainTex"))
        {
            needChageMaterial.SetTexture("_MainTex", chageTexture);
        }
    }

}
