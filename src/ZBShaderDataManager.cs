/*
 * Drives per-slot color overrides on every skinned and plain mesh renderer under this GameObject
 * through MaterialPropertyBlocks, without touching the shared materials. IniteData must run first:
 * it collects the renderers, including inactive ones, clears any existing blocks, creates one
 * block per material slot and passes the list state on to ZuoLuoMiNiGameShower components. After
 * that, RestOrigColor copies each listed color from the shared material into its slot's block, and
 * SetNotToOwn writes a darker version of it. The same block objects are reused across calls, so a
 * color written by one call stays in the block until another call writes that property again.
 * Private helpers enable or disable Animation, Animator and tween components and switch particle
 * GameObjects on or off.
 */
using System.Collections.Generic;
using UnityEngine;

public class ZBShaderDataManager : MonoBehaviour
{
    /// <summary>
    /// Set only by IniteData and null before it, so calling RestOrigColor or SetNotToOwn first
    /// throws when the loops read its Length.
    /// </summary>
    private SkinnedMeshRenderer[] skinmeshrenders;

    private MeshRenderer[] meshrenders;

    /// <summary>
    /// Only names that HasProperty finds on a slot's material are written, so a shader without,
    /// say, _RimColor is simply skipped for that name.
    /// </summary>
    private string[] meshColorPropertyNames = new string[]
    {
        "_Color" ,
        "_TintColor",
        "_FlowColor",
        "_OutlineColor",
        "_RimColor",
        "_TintColor1",
        "_FlowColor",
    };

    /// <summary>
    /// Keyed by the renderer GameObject's instance ID as a string with the slot index appended,
    /// e.g. ID 5120 and slot 2 give "51202". The skinned and plain renderers use separate
    /// dictionaries.
    /// </summary>
    private Dictionary<string, MaterialPropertyBlock> mskinmeshrenderPropertyBlock = new Dictionary<string, MaterialPropertyBlock>();
    private Dictionary<string, MaterialPropertyBlock> meshrendersPropertyBlock = new Dictionary<string, MaterialPropertyBlock>();

    /// <summary>
    /// The order matters: the renderers are gathered before clearing and block creation, which both
    /// iterate them. Calling this again re-collects the renderers but keeps blocks whose keys
    /// already exist.
    /// </summary>
    public void IniteData(bool isList = false)
    {
        skinmeshrenders = gameObject.GetComponentsInChildren<SkinnedMeshRenderer>(true);
        meshrenders = gameObject.GetComponentsInChildren<MeshRenderer>(true);
        // Removes every per-slot override first, so colors from an earlier pass stop showing until
        // RestOrigColor or SetNotToOwn applies a block again.
        ClearMaterialPropertyBlock();
        SaveMatireColor(meshColorPropertyNames);
        SetListState(isList);
    }


    /// <summary>
    /// Iterates to sharedMaterials.Length so that every submesh slot is covered. Passing null for a
    /// slot removes that slot's property block.
    /// </summary>
    private void ClearMaterialPropertyBlock()
    {
        foreach (var item in skinmeshrenders)
        {
            var material_arr = item.sharedMaterials;


            for (int j = 0; j < material_arr.Length; j++)
            {
                item.SetPropertyBlock(null, j);
            }
        }

        foreach (var item in meshrenders)
        {
            var material_arr = item.sharedMaterials;


            for (int j = 0; j < material_arr.Length; j++)
            {
                item.SetPropertyBlock(null, j);
            }
        }
    }

    /// <summary>
    /// Only creates empty blocks. colorNames serves just for the empty check; with an empty array
    /// no block is made and the later color methods find nothing to apply.
    /// </summary>
    private void SaveMatireColor(string[] colorNames)
    {
        if (colorNames.Length == 0)
        {
            Debug.Log("没有设定需要控制的颜色");
            return;
        }
        for (int i = 0; i < skinmeshrenders.Length; i++)
        {
            var item = skinmeshrenders[i];
            //对MeshRender的 所有Material进行遍历
            var material_arr = item.sharedMaterials;
            string str_id = item.gameObject.GetInstanceID().ToString();
            for (int j = 0; j < material_arr.Length; j++)
            {
                string str_id1 = str_id + j.ToString();
                // Existing keys are kept, so a repeated IniteData leaves earlier blocks, and the
                // colors stored in them, in place.
                if (!mskinmeshrenderPropertyBlock.ContainsKey(str_id1))
                {
                    var propertyBlock = new MaterialPropertyBlock();
                    mskinmeshrenderPropertyBlock.Add(str_id1, propertyBlock);
                }
            }
        }

        for (int i = 0; i < meshrenders.Length; i++)
        {
            var item = meshrenders[i];
            //对MeshRender的 所有Material进行遍历
            var material_arr = item.sharedMaterials;
            string str_id = item.gameObject.GetInstanceID().ToString();
            for (int j = 0; j < material_arr.Length; j++)
            {
                string str_id1 = str_id + j.ToString();
                if (!meshrendersPropertyBlock.ContainsKey(str_id1))
                {
                    var propertyBlock = new MaterialPropertyBlock();
                    meshrendersPropertyBlock.Add(str_id1, propertyBlock);
                }
            }
        }
    }
    /// <summary>
    /// Writes each listed color's shared-material value into the slot's block and applies the
    /// block. This sets the slot back to what the material alone would show and overwrites any
    /// darkened value.
    /// </summary>
    private void RestOrigColor(string[] colorNames)
    {
        if (colorNames.Length == 0)
        {
            Debug.Log("没有设定需要控制的颜色");
            return;
        }
        for (int i = 0; i < skinmeshrenders.Length; i++)
        {
            var item = skinmeshrenders[i];
            //对MeshRender的 所有Material进行遍历
            var material_arr = item.sharedMaterials;
            string str_id = item.gameObject.GetInstanceID().ToString() ;
            for (int j = 0; j < material_arr.Length; j++)
            {
                Material material = material_arr[j];
                string str_id1 = str_id + j.ToString();
                MaterialPropertyBlock propertyBlock;
                // Slots without a block, such as renderers added after IniteData, are left
                // untouched.
                if (mskinmeshrenderPropertyBlock.TryGetValue(str_id1, out propertyBlock))
                {
                    for (int k = 0; k < colorNames.Length; k++)
                    {
                        string str = colorNames[k];
                        // A null material slot or a missing property is skipped, but the block is
                        // still applied with whatever values it already holds.
                        if (material != null && material.HasProperty(str))
                        {
                            Color32 orig_color = material.GetColor(str);
                            propertyBlock.SetColor(str, orig_color);
                        }
                    }

                    item.SetPropertyBlock(propertyBlock, j);
                }
            }
        }
        for (int i = 0; i < meshrenders.Length; i++)
        {
            var item = meshrenders[i];
            //对MeshRender的 所有Material进行遍历
            var material_arr = item.sharedMaterials;
            string str_id = item.gameObject.GetInstanceID().ToString();
            for (int j = 0; j < material_arr.Length; j++)
            {
                Material material = material_arr[j];
                string str_id1 = str_id + j.ToString();
                MaterialPropertyBlock propertyBlock;
                if (meshrendersPropertyBlock.TryGetValue(str_id1, out propertyBlock))
                {
                    for (int k = 0; k < colorNames.Length; k++)
                    {
                        string str = colorNames[k];
                        if (material != null && material.HasProperty(str))
                        {
                            Color32 orig_color = material.GetColor(str);
                            propertyBlock.SetColor(str, orig_color);
                        }
                    }

                    item.SetPropertyBlock(propertyBlock, j);
                }
            }
        }
    }
    /// <summary>
    /// Public entry point that restores the colors named in meshColorPropertyNames.
    /// </summary>
    public void RestOrigColor()
    {
        RestOrigColor(meshColorPropertyNames);
    }
    /// <summary>
    /// Darkens each listed color by lowering its HSV value by 0.5. It reads from the shared
    /// material and not from the block, so calling it twice gives the same result instead of
    /// darkening further.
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
            var item = skinmeshrenders[i];
            //对MeshRender的 所有Material进行遍历
            var material_arr = item.sharedMaterials;
            string str_id = item.gameObject.GetInstanceID().ToString();
            for (int j = 0; j < material_arr.Length; j++)
            {
                Material material = material_arr[j];
                string str_id1 = str_id + j.ToString();
                MaterialPropertyBlock propertyBlock;
                if (mskinmeshrenderPropertyBlock.TryGetValue(str_id1, out propertyBlock))
                {
                    for (int k = 0; k < meshColorPropertyNames.Length; k++)
                    {
                        string str = meshColorPropertyNames[k];
                        if (material != null && material.HasProperty(str))
                        {
                            float h = 0f;
                            float s = 0f;
                            float v = 0f;
                            // Going through Color32 clamps each channel to 0..1 and rounds it to
                            // 1/255 steps, so HDR intensities above 1 are capped before the HSV
                            // conversion.
                            Color orig_color =(Color)(Color32) material.GetColor(str);
                            Color.RGBToHSV(orig_color, out h, out s, out v); 
                            //避免过度暗导致卡死
                            if (v - 0.5f >= 0.01f)
                            {
                                Color c1 = Color.HSVToRGB(h, s, v - 0.5f);
                                propertyBlock.SetColor(str, c1);
                            }
                         
                        }
                    }

                    item.SetPropertyBlock(propertyBlock, j);
                }
            }
        }
        // Same darkening pass for plain MeshRenderers, using their own dictionary.
        for (int i = 0; i < meshrenders.Length; i++)
        {
            var item = meshrenders[i];
            //对MeshRender的 所有Material进行遍历
            var material_arr = item.sharedMaterials;
            string str_id = item.gameObject.GetInstanceID().ToString();
            for (int j = 0; j < material_arr.Length; j++)
            {
                Material material = material_arr[j];
                string str_id1 = str_id + j.ToString();
                MaterialPropertyBlock propertyBlock;
                if (meshrendersPropertyBlock.TryGetValue(str_id1, out propertyBlock))
                {
                    for (int k = 0; k < meshColorPropertyNames.Length; k++)
                    {
                        string str = meshColorPropertyNames[k];
                        if (material != null && material.HasProperty(str))
                        {
                            float h = 0f;
                            float s = 0f;
                            float v = 0f;
                            Color orig_color = (Color)(Color32)material.GetColor(str);
                            Color.RGBToHSV(orig_color, out h, out s, out v);
                            if (v - 0.5f >= 0.01f)
                            {
                                Color c1 = Color.HSVToRGB(h, s, v - 0.5f);
                                propertyBlock.SetColor(str, c1);
                            }
                        }
                    }

                    item.SetPropertyBlock(propertyBlock, j);
                }
            }

        }
    }

    private void SetMiniGameState(bool isList)
    {
    }

    /// <summary>
    /// Sets enabled on the Animation and Animator components of this object and its descendants.
    /// The default GetComponentsInChildren overload only returns components on active objects,
    /// unlike the renderer lookup in IniteData, which passes true.
    /// </summary>
    private void SetAnimaitonState(bool isHide)
    {
        Animation[] anims = gameObject.GetComponentsInChildren<Animation>();
        if (isHide)
        {
            if (gameObject.GetComponent<Animation>())
            {
                gameObject.GetComponent<Animation>().enabled = false;
            }
            for (int i = 0; i < anims.Length; i++)
            {
                anims[i].enabled = false;
            }
        }
        else
        {
            if (gameObject.GetComponent<Animation>())
            {
                gameObject.GetComponent<Animation>().enabled = true;
            }
            for (int i = 0; i < anims.Length; i++)
            {
                anims[i].enabled = true;
            }
        }
        Animator[] animators = gameObject.GetComponentsInChildren<Animator>();
        if (isHide)
        {
            if (gameObject.GetComponent<Animator>())
            {
                gameObject.GetComponent<Animator>().enabled = false;
            }
            for (int i = 0; i < animators.Length; i++)
            {
                animators[i].enabled = false;
            }
        }
        else
        {
            if (gameObject.GetComponent<Animator>())
            {
                gameObject.GetComponent<Animator>().enabled = true;
            }
            for (int i = 0; i < animators.Length; i++)
            {
                animators[i].enabled = true;
            }
        }
    }
    /// <summary>
    /// Sets enabled on four tween component types in the hierarchy. A disabled MonoBehaviour no
    /// longer gets Update calls, so its tween stops advancing while hidden.
    /// </summary>
    private void SetTweenState(bool isHide)
    {
        var textureTweens = gameObject.GetComponentsInChildren<TweenMaterialMainTexST>();
        if (isHide)
        {
            for (int i = 0; i < textureTweens.Length; i++)
            {
                textureTweens[i].enabled = false;
            }
        }
        else
        {
            for (int i = 0; i < textureTweens.Length; i++)
            {
                textureTweens[i].enabled = true;
            }
        }

        var positionTweens = gameObject.GetComponentsInChildren<TweenPosition>();
        if (isHide)
        {
            for (int i = 0; i < positionTweens.Length; i++)
            {
                positionTweens[i].enabled = false;
            }
        }
        else
        {
            for (int i = 0; i < positionTweens.Length; i++)
            {
                positionTweens[i].enabled = true;
            }
        }
        var randomPositionTweens = gameObject.GetComponentsInChildren<TweenPosRandom>();
        if (isHide)
        {
            for (int i = 0; i < randomPositionTweens.Length; i++)
            {
                randomPositionTweens[i].enabled = false;
            }
        }
        else
        {
            for (int i = 0; i < randomPositionTweens.Length; i++)
            {
                randomPositionTweens[i].enabled = true;
            }
        }
        var rotationTweens = gameObject.GetComponentsInChildren<TweenRotation>();
        if (isHide)
        {
            for (int i = 0; i < rotationTweens.Length; i++)
            {
                rotationTweens[i].enabled = false;
            }
        }
        else
        {
            for (int i = 0; i < rotationTweens.Length; i++)
            {
                rotationTweens[i].enabled = true;
            }
        }
    }
    /// <summary>
    /// Switches whole GameObjects that host a ParticleSystem on or off, so every other component
    /// and child on those objects is hidden along with the particles.
    /// </summary>
    private void SetParticleSystemState(bool isHide)
    {
        var objs = gameObject.GetComponentsInChildren<ParticleSystem>();
        if (isHide)
        {
            for (int i = 0; i < objs.Length; i++)
            {
                objs[i].gameObject.SetActive(false);
            }
        }
        else
        {
            for (int i = 0; i < objs.Length; i++)
            {
                objs[i].gameObject.SetActive(true);
            }
        }
    }
  
   
    /// <summary>
    /// Passes isInList to SetCurState on ZuoLuoMiNiGameShower components on this object and its
    /// active descendants. IniteData calls it last, after the color blocks are prepared.
    /// </summary>
    private void SetListState(bool isInList)
    {
        if (gameObject.GetComponent<ZuoLuoMiNiGameShower>())
        {
            gameObject.GetComponent<ZuoLuoMiNiGameShower>().SetCurState(isInList);
        }
        var objs = gameObject.GetComponentsInChildren<ZuoLuoMiNiGameShower>();
        if (objs != null)
        {
            for (int i = 0; i < objs.Length; i++)
            {
                objs[i].SetCurState(isInList);
            }
        }
    }
}
