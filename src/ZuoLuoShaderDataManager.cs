/*
 * Controls the displayed colors of every skinned and plain mesh renderer under this object through
 * one MaterialPropertyBlock per material slot. It also has helpers that toggle animations, tweens,
 * particles and child showers. IniteData must run first: it gathers the renderers, wipes their
 * blocks, stores a block per renderer slot in two dictionaries, and passes the list flag on.
 * RestOrigColor then copies each material's own colors into those blocks, while SetNotToOwn writes
 * darker versions of them. Both apply the stored blocks back to the renderers, so the most recent
 * call decides what is shown.
 */
using UnityEngine;
using System.Collections.Generic;

public class ZuoLuoShaderDataManager : MonoBehaviour
{
    //------需要设定的为模型中所使用的材质上颜色属性名----
    private string[] meshColorPropertyNames = new string[] {
        "_Color",
        "_TintColor",
        "_FlowColor",
        "_OutlineColor",
        "_RimColor",
         "_TintColor1",

        "_FlowColor"
    };

    /// <summary>
    /// Filled by IniteData from all children, inactive ones included; the color methods read these
    /// arrays, so calling them before IniteData throws.
    /// </summary>
    private SkinnedMeshRenderer[] skinmeshrenders;
    private MeshRenderer[] meshrenders;
    //---所有的Renderer上的MaterialPropertyBlocks数据key为GameObject的InstanceID与材质的InDex组成
    private Dictionary<string, MaterialPropertyBlock> mskinmeshrenderPropertyBlock =
        new Dictionary<string, MaterialPropertyBlock>();
    //---所有的Renderer上的MaterialPropertyBlocks数据key为GameObject的InstanceID与材质的InDex组成
    private Dictionary<string, MaterialPropertyBlock> meshrendersPropertyBlock =
        new Dictionary<string, MaterialPropertyBlock>();

    #region 添加物体自己颜色控制点击粗描边

    #region 自己定义的初始化数据显示数据

    /// <summary>
    /// The isList flag is passed to SetWeaponStateList and SetMiniGameState, and the color steps do
    /// not use it.
    /// </summary>
    public void IniteData(bool isList)
    {
        skinmeshrenders = gameObject.GetComponentsInChildren<SkinnedMeshRenderer>(true);
        meshrenders=gameObject.GetComponentsInChildren<MeshRenderer>(true);
        // Blocks are cleared before the snapshot, so each block that SaveMatireColor stores starts
        // empty and holds only what later color calls write into it.
        ClearMaterialPropertyBlock();
        //将材料颜色属用的颜色属性名和初值记录到MaterialPropertyBlock中
        SaveMatireColor(meshColorPropertyNames);
        SetWeaponStateList(isList);
        SetMiniGameState(isList);
    }

    /// <summary>
    /// 清除自身所有渲染器中材质球上的MaterialPropertyBlocks
    /// </summary>
    private void ClearMaterialPropertyBlock()
    {
        for (int i = 0; i < skinmeshrenders.Length; i++)
        {
            SkinnedMeshRenderer render = skinmeshrenders[i];
            Material[] materials = render.sharedMaterials;
            for (int j = 0; j < materials.Length; j++)
            {
                // Passing null removes any block on slot j, so the renderer falls back to the
                // shared material's own values.
                render.SetPropertyBlock(null, j);
            }
        }
        for (int i = 0; i < meshrenders.Length; i++)
        {
            MeshRenderer render = meshrenders[i];
            Material[] materials = render.sharedMaterials;
            for (int j = 0; j < materials.Length; j++)
            {
                render.SetPropertyBlock(null, j);
            }
        }
    }

    /// <summary>
    /// 将SetMaterialPropertyBlock里面的数据记录到MaterialPropertyBlock中
    /// </summary>
    private void SaveMatireColor(string[] colorNames)
    {
        // With no names configured, the method logs and stores nothing, so later color calls find
        // no blocks.
        if (colorNames.Length == 0)
        {
            Debug.Log("没有设定需要控制的颜色");
            return;
        }

        for (int i = 0; i < skinmeshrenders.Length; i++)
        {
            MaterialPropertyBlock block;
            SkinnedMeshRenderer render = skinmeshrenders[i];
            Material[] materials = render.sharedMaterials;
            string gobjKey = render.gameObject.GetInstanceID().ToString();
            for (int j = 0; j < materials.Length; j++)
            {
                // Each slot gets a new block, so no two slots or renderers share one block object.
                block = new MaterialPropertyBlock();

                render.GetPropertyBlock(block, j);
                // The key is the GameObject's instance ID text followed by the slot index, e.g. ID
                // -1234 and slot 2 give "-12342". RestOrigColor and SetNotToOwn build the same key
                // to find the block.
                string blockKey = gobjKey + j.ToString();

                // An existing key keeps its earlier block, so a second IniteData reuses the blocks
                // from the first call; nothing here clears the dictionaries.
                if (!mskinmeshrenderPropertyBlock.ContainsKey(blockKey))
                {
                    mskinmeshrenderPropertyBlock.Add(blockKey, block);
                }
            }
        }
        for(int i=0;i<meshrenders.Length;i++)
        {
            MaterialPropertyBlock mat;
            MeshRenderer render = meshrenders[i];
            Material[] materials = render.sharedMaterials;
            string gobjKey = render.gameObject.GetInstanceID().ToString();
            for (int j = 0; j < materials.Length; j++)
            {
                mat= new MaterialPropertyBlock();

                render.GetPropertyBlock(mat, j);
                string blockKey = gobjKey + j.ToString();

                if (!meshrendersPropertyBlock.ContainsKey(blockKey))
                {
                    meshrendersPropertyBlock.Add(blockKey, mat);
                }
            }
        }
    }

    /// <summary>
    /// 修正颜色
    /// </summary>
    /// <param name="colorNames"></param>
    private void RestOrigColor(string[] colorNames)
    {
        // Copies each listed color that the material actually has into the slot's stored block and
        // applies it, so the renderer again shows the material's own colors, overwriting what
        // SetNotToOwn wrote for those properties.
        if (colorNames.Length == 0)
        {
            Debug.Log("没有设定需要控制的颜色");
            return;
        }

        for (int i = 0; i < skinmeshrenders.Length; i++)
        {
            SkinnedMeshRenderer render = skinmeshrenders[i];
            Material[] materials = render.sharedMaterials;

            string gameOBjKey = render.gameObject.GetInstanceID().ToString();
            for (int j = 0; j < materials.Length; j++)
            {
                Material mat = materials[j];
                string blockKey = gameOBjKey + j.ToString();

                if (mskinmeshrenderPropertyBlock.TryGetValue(blockKey, out var block))
                {
                    for (int colIndex = 0; colIndex < colorNames.Length; colIndex++)
                    {
                        // A missing material stops the color copy, but the block is still applied
                        // to that slot below.
                        if (!mat) break;
                        string colorName = colorNames[colIndex];
                        if (mat.HasProperty(colorName))
                        {
                            // Passing through Color32 clamps each channel to 0–1 and rounds it to
                            // 8 bits, so HDR values above 1 come back as 1.
                            var color = (Color32)mat.GetColor(colorName);
                            block.SetColor(colorName, color);
                        }
                    }

                    // Only slots with a stored block are touched; renderers added after IniteData
                    // are not in the arrays and keep their own look.
                    render.SetPropertyBlock(block, j);
                }
            }
        }

        // The same pass for plain mesh renderers, using their own dictionary.
        for(int i=0;i<meshrenders.Length;i++)
        {
            MeshRenderer render = meshrenders[i];
            Material[] materials = render.sharedMaterials;

            string gameOBjKey = render.gameObject.GetInstanceID().ToString();
            for (int j = 0; j < materials.Length; j++)
            {
                Material mat = materials[j];
                string blockKey = gameOBjKey + j.ToString();

                if (meshrendersPropertyBlock.TryGetValue(blockKey, out var block))
                {
                    for (int colIndex = 0; colIndex < colorNames.Length; colIndex++)
                    {
                        if (!mat) break;
                        string colorName = colorNames[colIndex];
                        if (mat.HasProperty(colorName))
                        {
                            var color = (Color32)mat.GetColor(colorName);
                            block.SetColor(colorName, color);
                        }
                    }

                    render.SetPropertyBlock(block, j);
                }
            }
        }
    }

    public void RestOrigColor()
    {
        // Restores using the configured list of color property names.
        RestOrigColor(meshColorPropertyNames);
    }

    #endregion  

    /// <summary>
    /// Darkens each listed color on every slot that has a stored block by lowering its HSV value by
    /// 0.5, keeping hue and saturation.
    /// </summary>
    public void SetNotToOwn()
    {
        if (meshColorPropertyNames.Length == 0)
        {
            Debug.Log("没有设定需要控制的颜色");
            return;
        }

        for (int i = 0; i < skinmeshrenders.Length; i++)
        {
            SkinnedMeshRenderer render = skinmeshrenders[i];
            Material[] materials = render.sharedMaterials;
            string name = render.gameObject.name;
            string gameOBjKey = render.gameObject.GetInstanceID().ToString();
            for (int j = 0; j < materials.Length; j++)
            {
                Material mat = materials[j];
                string blockKey = gameOBjKey + j.ToString();
                if (mskinmeshrenderPropertyBlock.TryGetValue(blockKey, out var block))
                {
                    for (int colIndex = 0; colIndex < meshColorPropertyNames.Length; colIndex++)
                    {
                        if (!mat) break;
                        string colorName = meshColorPropertyNames[colIndex];
                        if (mat.HasProperty(colorName))
                        {
                            // The source is read from the material, not from the block, so
                            // repeated calls give the same darkened color instead of compounding.
                            Color32 source = mat.GetColor(colorName);
                            // Example: (255, 128, 0) gives h≈0.083, s=1, v=1; v becomes 0.5, and
                            // HSVToRGB returns about (0.5, 0.25, 0), which is roughly (128, 64,
                            // 0).
                            Color.RGBToHSV(source, out var h, out var s, out var v);
                            // Colors whose value is below about 0.51 are skipped. The block then
                            // keeps whatever it held for that property, such as a color from
                            // RestOrigColor, or nothing, in which case the material's own color
                            // shows.
                            if (v - 0.5f >= 0.01f) {
                                Color color = Color.HSVToRGB(h, s, v-0.5f);
                                block.SetColor(colorName, color);
                            }
                        }
                    }

                    // The block is applied even when nothing was darkened, so the slot shows the
                    // block's current contents.
                    render.SetPropertyBlock(block, j);
                }
            }
        }

        // The same pass for plain mesh renderers, using their own dictionary.
        for (int i = 0; i < meshrenders.Length; i++)
        {
            MeshRenderer render = meshrenders[i];
            Material[] materials = render.sharedMaterials;
            string name = render.gameObject.name;
            string gameOBjKey = render.gameObject.GetInstanceID().ToString();
            for (int j = 0; j < materials.Length; j++)
            {
                Material mat = materials[j];
                string blockKey = gameOBjKey + j.ToString();
                if (meshrendersPropertyBlock.TryGetValue(blockKey, out var mpb))
                {
                    for (int colIndex = 0; colIndex < meshColorPropertyNames.Length; colIndex++)
                    {
                        if (!mat) break;
                        string colorName = meshColorPropertyNames[colIndex];
                        if (mat.HasProperty(colorName))
                        {
                            Color32 source = mat.GetColor(colorName);
                            Color.RGBToHSV(source, out var h, out var s, out var v);
                            if (v - 0.5f >= 0.01f)
                            {
                                Color color = Color.HSVToRGB(h, s, v-0.5f);
                                mpb.SetColor(colorName, color);
                            }
                        }
                    }

                    render.SetPropertyBlock(mpb, j);
                }
            }
        }
    }


    #endregion


    private void SetMiniGameState(bool isList)
    {
    }
    /// <summary>
    /// Enables or disables every Animation and Animator on this object and its children, inactive
    /// ones included; isHide true disables them.
    /// </summary>
    private void SetAnimaitonState(bool isHide)
    {
        Animation[] anims = this.gameObject.GetComponentsInChildren<Animation>(true);
        if (isHide)
        {
            if (this.gameObject.GetComponent<Animation>())
            {
                this.gameObject.GetComponent<Animation>().enabled = false;
            }
            for (int i = 0; i < anims.Length; i++)
            {
                anims[i].enabled = false;
            }
        }
        else
        {
            if (this.gameObject.GetComponent<Animation>())
            {
                this.gameObject.GetComponent<Animation>().enabled = true;
            }
            for (int i = 0; i < anims.Length; i++)
            {
                anims[i].enabled = true;
            }
        }

        Animator[] animators = this.gameObject.GetComponentsInChildren<Animator>(true);
        if (isHide)
        {
            if (this.gameObject.GetComponent<Animator>())
            {
                this.gameObject.GetComponent<Animator>().enabled = false;
            }
            for (int i = 0; i < animators.Length; i++)
            {
                animators[i].enabled = false;
            }
        }
        else
        {
            if (this.gameObject.GetComponent<Animator>())
            {
                this.gameObject.GetComponent<Animator>().enabled = true;
            }
            for (int i = 0; i < animators.Length; i++)
            {
                animators[i].enabled = true;
            }
        }
    }
    /// <summary>
    /// The same enable toggle for four tween component types, found on this object and all its
    /// children, inactive ones included.
    /// </summary>
    private void SetTweenState(bool isHide)
    {


        TweenMaterialMainTexST[] tweenTexsts = this.gameObject.GetComponentsInChildren<TweenMaterialMainTexST>(true);
        if (isHide)
        {
            for (int i = 0; i < tweenTexsts.Length; i++)
            {
                tweenTexsts[i].enabled = false;
            }
        }
        else
        {
            for (int i = 0; i < tweenTexsts.Length; i++)
            {
                tweenTexsts[i].enabled = true;
            }
        }

        TweenPosition[] tweenPos = this.gameObject.GetComponentsInChildren<TweenPosition>(true);
        if (isHide)
        {
            for (int i = 0; i < tweenPos.Length; i++)
            {
                tweenPos[i].enabled = false;
            }
        }
        else
        {
            for (int i = 0; i < tweenPos.Length; i++)
            {
                tweenPos[i].enabled = true;
            }
        }


        TweenPosRandom[] tweenRdPos = this.gameObject.GetComponentsInChildren<TweenPosRandom>(true);
        if (isHide)
        {
            for (int i = 0; i < tweenRdPos.Length; i++)
            {
                tweenRdPos[i].enabled = false;
            }
        }
        else
        {
            for (int i = 0; i < tweenRdPos.Length; i++)
            {
                tweenRdPos[i].enabled = true;
            }
        }

        TweenRotation[] tweenRots = this.gameObject.GetComponentsInChildren<TweenRotation>(true);
        if (isHide)
        {
            for (int i = 0; i < tweenRots.Length; i++)
            {
                tweenRots[i].enabled = false;
            }
        }
        else
        {
            for (int i = 0; i < tweenRots.Length; i++)
            {
                tweenRots[i].enabled = true;
            }
        }
    }
    /// <summary>
    /// Switches whole GameObjects that hold particle systems, so every other component on those
    /// objects is switched with them.
    /// </summary>
    private void SetParticleSystemState(bool isHide)
    {
        // Searching with includeInactive true lets a later call find and reactivate objects that
        // this method turned off.
        ParticleSystem[] particle = this.gameObject.GetComponentsInChildren<ParticleSystem>(true);

        if (isHide)
        {
            for (int i = 0; i < particle.Length; i++)
            {
                particle[i].gameObject.SetActive(false);
            }
        }
        else
        {
            for (int i = 0; i < particle.Length; i++)
            {
                particle[i].gameObject.SetActive(true);
            }
        }
    }
    /// <summary>
    /// Tells each ZuoLuoMiNiGameShower on this object and its children whether it is in a list.
    /// GetComponentsInChildren also returns the one on this object, so that one receives the call
    /// from both steps.
    /// </summary>
    private void SetWeaponStateList(bool isInList)
    {
        if (this.gameObject.GetComponent<ZuoLuoMiNiGameShower>())
        {
            this.gameObject.GetComponent<ZuoLuoMiNiGameShower>().SetCurState(isInList);
        }

        ZuoLuoMiNiGameShower[] childrenWeapons = this.gameObject.GetComponentsInChildren<ZuoLuoMiNiGameShower>(true);
        if (childrenWeapons != null)
        {
            for (int i = 0; i < childrenWeapons.Length; i++)
            {
                childrenWeapons[i].SetCurState(isInList);
            }
        }
    }
}
