/*
 * Sets shader properties (rim range, rim color, _QOffset, color and main texture) on one renderer
 * or on every renderer under a GameObject. The GameObject-wide methods collect MeshRenderers and
 * SkinnedMeshRenderers from the whole hierarchy, with some also adding ParticleSystem renderers,
 * and pass each one to a per-renderer setter. The setters check HasProperty first, so materials
 * whose shader lacks a property are left alone. Most paths read Renderer.material, which in Unity
 * gives the renderer its own material copy, so changes do not spread to other objects sharing the
 * asset.
 */
using UnityEngine;



/*
 * 材质工具
 * 为一些修改材质参数的接口，一分快捷方法
 * 协程修改材质的话，请先获取对应材质变量，以免暴露获取材质步骤
 */
public class MaterialTool :MonoBehaviour
{
    /// <summary>
    /// 获取渲染器上的材质
    /// </summary>
    /// <param name="render"></param>
    /// <returns></returns>
    public static Material GetMaterial(Renderer render)
    {
        // Reading render.material gives this renderer an instance of its shared material, so the
        // sharedMaterial fallback is reached only when that read yields null.
        if(render.material ==null)
        {
            return render.sharedMaterial;
        }
        return render.material;
    }

    /// <summary>
    /// 获取渲染器上的材质
    /// </summary>
    /// <param name="render"></param>
    /// <returns></returns>
    public static Material GetsharedMaterial(Renderer render)
    {
        // Returns the asset-level material without copying it; edits to it reach every renderer
        // that shares it.
        return render.sharedMaterial;
    }

    /// <summary>
    /// 设置物体的_RimMin参数
    /// </summary>
    /// <param name="render">渲染器</param>
    public static void ResetRIM(Renderer render,float min=1,float max = 1)
    {
        // Works on the instance from GetMaterial, so only this renderer changes; _RimMin and
        // _RimMax are each set only if the shader declares them.
        Material m = GetMaterial(render);
        if (m != null)
        {
            if (m.HasProperty("_RimMin"))
                m.SetFloat("_RimMin", min);
            if (m.HasProperty("_RimMax"))
                m.SetFloat("_RimMax", max);
        }
    }

    /// <summary>
    /// 修改物体rim参数//界面UI模型 需要设置灯光
    /// </summary>
    /// <param name="gobj">物体</param>
    public static void ResetRIM(GameObject gobj,float min = 1, float max = 1)
    {
        // Inactive children are included, so hidden parts are updated too.
        MeshRenderer[] mr= gobj.GetComponentsInChildren<MeshRenderer>(true);
     
        if (mr!=null && mr.Length!=0)
        {
            int nCount = mr.Length;
            for(int i = 0; i < nCount; i ++)
            {
                ResetRIM(mr[i], min, max);
            }
        }
        

        SkinnedMeshRenderer [] smr = gobj.GetComponentsInChildren<SkinnedMeshRenderer>(true);
        if (smr != null && smr.Length != 0)
        {
            int nCount = smr.Length;
            for (int i = 0; i < nCount; i++)
            {
                ResetRIM(smr[i],min ,max);
            }
        }
    }



    /// <summary>
    /// 修改物体的主颜色//界面UI模型 需要设置灯光
    /// </summary> 
    public static void ResetRIMColor(GameObject gobj,Color _curcolor)
    {
        MeshRenderer[] mr = gobj.GetComponentsInChildren<MeshRenderer>(true);

        if (mr != null && mr.Length != 0)
        {
            int nCount = mr.Length;
            for (int i = 0; i < nCount; i++)
            { 
                SetRIMColor(mr[i],_curcolor);
            }
        }


        SkinnedMeshRenderer[] smr = gobj.GetComponentsInChildren<SkinnedMeshRenderer>(true);
        if (smr != null && smr.Length != 0)
        {
            int nCount = smr.Length;
            for (int i = 0; i < nCount; i++)
            {
                SetRIMColor(smr[i], _curcolor);
            }
        }  
    }




    /// <summary>
    /// 设置物体的Rim点颜色
    /// </summary>
    /// <param name="render">渲染器</param>
    public static void SetRIMColor(Renderer render, Color _curcolor)
    {
        Material m = GetMaterial(render);
        if (m != null)
        {
            if (m.HasProperty("_RimColor"))
                m.SetColor("_RimColor", _curcolor);
        }
    }

    public static void ResetQOffset(GameObject gobj, Vector4 _offest)
    {
        MeshRenderer[] mr = gobj.GetComponentsInChildren<MeshRenderer>(true);

        if (mr != null && mr.Length != 0)
        {
            int nCount = mr.Length;
            for (int i = 0; i < nCount; i++)
            {
                SetQOffset(mr[i],  _offest);
            }
        }


        SkinnedMeshRenderer[] smr = gobj.GetComponentsInChildren<SkinnedMeshRenderer>(true);
        if (smr != null && smr.Length != 0)
        {
            int nCount = smr.Length;
            for (int i = 0; i < nCount; i++)
            {
                SetQOffset(smr[i],  _offest);
            }
        }


        ParticleSystem[] particles = gobj.GetComponentsInChildren<ParticleSystem>(true);
        if (particles != null && particles.Length != 0)
        {
            int nCount = particles.Length;
            for (int i = 0; i < nCount; i++)
            {
                // Particle systems without a Renderer component are skipped.
                if (particles[i].GetComponent<Renderer>() != null)
                {
                    SetQOffset(particles[i].GetComponent<Renderer>(), _offest);
                }
               
            }
        }
    }

    public static void SetQOffset(Renderer render, Vector4 _offest)
    {
        Material m = GetMaterial(render);
        if (m != null)
        {
            if (m.HasProperty("_QOffset"))
                m.SetVector("_QOffset", _offest);
        }
    }

    /// <summary>
    /// 修改物体本身的shader和rim参数
    /// </summary>
    /// <param name="gobj">物体</param>
    public static void ResetShaderAndRim(GameObject gobj, Shader _needshader,Vector4 RimDirection,Color _rimcolor, float min = 1, float max = 1)
    {
        MeshRenderer[] mr = gobj.GetComponentsInChildren<MeshRenderer>(true);

        if (mr != null && mr.Length != 0)
        {
     
            int nCount = mr.Length;
            for (int i = 0; i < nCount; i++)
            {
                MeshRenderer m1 = mr[i];
                // Both calls read render.material, which returns the same instance for this
                // renderer, so the color lands on the material whose shader was just replaced.
                ResetShaderRIMForPrive(m1, _needshader, RimDirection, min, max);
                SetRIMColorForInstance(m1,_rimcolor);
            }
        }


        SkinnedMeshRenderer[] smr = gobj.GetComponentsInChildren<SkinnedMeshRenderer>(true);
        if (smr != null && smr.Length != 0)
        {
            int nCount = smr.Length;
            for (int i = 0; i < nCount; i++)
            {
                SkinnedMeshRenderer s1 = smr[i]; 
                ResetShaderRIMForPrive(s1,  _needshader, RimDirection, min, max);
                SetRIMColorForInstance(s1, _rimcolor);
            }
        }
    }

  
    /// <summary>
    /// 设置物体的_RimMin参数
    /// </summary>
    /// <param name="render">渲染器</param>
    public static void ResetShaderRIMForPrive(Renderer render, Shader _needshader, Vector4 RimDirection,float min = 1, float max = 1)
    {
        // A one-argument call binds to the one-parameter overload of GetNewMaterialForInstance,
        // because C# prefers a candidate that needs no default-filled parameters, so this is
        // render.material.
        Material m = GetNewMaterialForInstance(render);
        if (m != null)
        {
            // The shader is swapped before the rim values are written, so the HasProperty checks
            // test the new shader's properties.
            m.shader = _needshader;
            if (m.HasProperty("_RimMin"))
                m.SetFloat("_RimMin", min);
            if (m.HasProperty("_RimMax"))
                m.SetFloat("_RimMax", max);
            if (m.HasProperty("_RimDir"))
                m.SetVector("_RimDir", RimDirection);
        }
    }


    /// <summary>
    /// 设置物体的Rim点颜色
    /// </summary>
    /// <param name="render">渲染器</param>
    public static void SetRIMColorForInstance(Renderer render, Color _curcolor)
    {
        Material m = GetNewMaterialForInstance(render);
        if (m != null)
        {
            if (m.HasProperty("_RimColor"))
                m.SetColor("_RimColor", _curcolor);
        }
    }





    /// <summary>
    /// 不使用shared材质的gobj
    /// </summary>
    public static Material GetNewMaterialForInstance(Renderer render, bool isCur = false)
    {
        // With isCur false, the default, this returns GetMaterial's result and changes nothing.
        Material originalRealSharedmaterial = GetMaterial(render);// shared材质的渲染器获取到是null
        // With isCur true and a mismatch, the current instance is destroyed and replaced with a
        // fresh copy of the fetched material; the return value is still the material fetched
        // first, not the new copy.
        if (isCur == true && originalRealSharedmaterial != render.material)
        {
            if (render.material != null)
            {
                GameObject.Destroy(render.material);
                render.material = null;
            }

            if (originalRealSharedmaterial != null)
            {
                render.material = new Material(originalRealSharedmaterial);
            }
        }

        return originalRealSharedmaterial;
    }

    /// <summary>
    /// 获取渲染器上的实例材质
    /// </summary>
    public static Material GetNewMaterialForInstance(Renderer render)
    {
        return render.material;
    }


    /// <summary>
    /// 设置材质球颜色
    /// </summary>
    /// <param name="NeedChangeMaterial"></param>
    /// <param name="ChangeColor32"></param>
    public static void SetMaterialColor(Material NeedChangeMaterial, Color32 ChangeColor32)
    {
        // Material.color targets the _Color property; _Color is set again below, and _TintColor is
        // covered for shaders that tint through it.
        NeedChangeMaterial.color = ChangeColor32;
        if (NeedChangeMaterial.HasProperty("_Color"))
            NeedChangeMaterial.SetColor("_Color", (Color)ChangeColor32);
        if (NeedChangeMaterial.HasProperty("_TintColor"))
            NeedChangeMaterial.SetColor("_TintColor", (Color)ChangeColor32);
    }



    public static void SetModelColor(GameObject gobModel, Color32 NeedColor)
    {
        if (gobModel == null)
        { 
            return;
        }
        //有Model，那么将可能的颜色设置为Color
        SkinnedMeshRenderer[] AllSkinnedMeshRenderers = gobModel.GetComponentsInChildren<SkinnedMeshRenderer>();
        // These lookups pass no includeInactive argument, so they skip inactive children, unlike
        // the other hierarchy methods here.
        MeshRenderer[] AllMeshRenderers = gobModel.GetComponentsInChildren<MeshRenderer>();
        //给物体设置对应颜色 
        foreach (var nsk in AllSkinnedMeshRenderers)
        {
            foreach (var tmpMat in nsk.materials)
            {
                // Skinned meshes set .color on every material, while the mesh renderers below set
                // _Color and _TintColor only where the shader declares them.
                tmpMat.color = NeedColor;
            }
        }
        foreach (var nms in AllMeshRenderers)
        {
            // Renderer.materials returns this renderer's instance copies, so the original assets
            // stay unchanged.
            var NowMaterialTextures = nms.materials;
            for (int i = 0; i < NowMaterialTextures.Length; i ++) { 
             
                if (NowMaterialTextures[i].HasProperty("_Color"))
                    NowMaterialTextures[i].SetColor("_Color", (Color)NeedColor);
                if (NowMaterialTextures[i].HasProperty("_TintColor"))
                    NowMaterialTextures[i].SetColor("_TintColor", (Color)NeedColor);
            }
        }
    }



    /// <summary>
    /// 设置材质球MainTextcure
    /// </summary>
    /// <param name="needChageMaterial"></param>
    /// <param name="chageTexture"></param>
    public static void SetMainTextcure(Material needChageMaterial, Texture chageTexture)
    {

        // Shaders without _MainTex are left unchanged.
        if (needChageMaterial.HasProperty( "_MainTex"))
            needChageMaterial.SetTexture("_MainTex", chageTexture);

        
    }

    /// <summary>
    /// Comparison for sorting materials by ascending renderQueue with nulls last; queues 2000 and
    /// 3000 give -1, while the same reference, two nulls or equal queues give 0.
    /// </summary>
    public static int MaterialCompareFunc(Material left, Material right)
    {
        if (left == right)
        {
            return 0;
        }

        if (left == null)
        {
            return 1;
        }

        if (right == null)
        {
            return -1;
        }

        if (left.renderQueue < right.renderQueue)
        {
            return -1;
        }
        else if (left.renderQueue > right.renderQueue)
        {
            return 1;
        }

        return 0;
    } 

    /// <summary>
    /// 设置制定物体的所有 Textcure
    /// </summary>
    /// <param name="gobj"></param>
    /// <param name="chageTexture"></param>
    public static void SetGameObjetAllMainTextcure(GameObject gobj, Texture chageTexture)
    {
        MeshRenderer[] mr = gobj.GetComponentsInChildren<MeshRenderer>(true);

        if (mr != null && mr.Length != 0)
        {
            int nCount = mr.Length;
            for (int i = 0; i < nCount; i++)
            {
                // Uses .material directly, so each renderer gets its own instance before the
                // texture is set.
                SetMainTextcure(mr[i].material, chageTexture);
            }
        }


        SkinnedMeshRenderer[] smr = gobj.GetComponentsInChildren<SkinnedMeshRenderer>(true);
        if (smr != null && smr.Length != 0)
        {
            int nCount = smr.Length;
            for (int i = 0; i < nCount; i++)
            {
                SetMainTextcure(smr[i].material, chageTexture);
            }
        }


        // Particle systems contribute their renderer's material too, skipping any without a
        // Renderer.
        ParticleSystem[] particles = gobj.GetComponentsInChildren<ParticleSystem>(true);
        if (particles != null && particles.Length != 0)
        {
            int nCount = particles.Length;
            for (int i = 0; i < nCount; i++)
            {
                if (particles[i].GetComponent<Renderer>() != null)
                {
                    SetMainTextcure(particles[i].GetComponent<Renderer>().material, chageTexture);
                }

            }
        }

    }
} 
