/*
 * Reskins a character model in two stages. The whole-skin id first swaps the skin, eye-shadow and
 * mouth materials on every renderer. A callback then loads makeup textures for the left eye, right
 * eye, mouth and eye shadow onto the matching materials. Detail values come either as data objects
 * or as goods-list ids resolved through the role service, and any detail left unset falls back to
 * the skin's own DetailPreference.
 */
using System;
using System.Collections.Generic;
using Core.Kernel;
using BrireRel;
using UnityEngine;

public static class CharacterSkinTool
{
    /// <summary>
    /// Not cached: each access asks the shared factory for the role service again.
    /// </summary>
    static RoleService roleService => JinxServiceFactory.SharedJinxServiceFactory().GetJinxRoleService();

    /// <summary>
    /// Looks the skin up by id and, if nothing is found, uses the default returned for an empty
    /// string. Because the four detail arguments are strings, the call below goes to the string
    /// overload, where empty ids mean "use the skin's preference".
    /// </summary>
    public static void changeCharacterSkin(GameObject model, string luFeiId,
        string EyeBalls1, string Mouth2, string EyeShadow0, string EyeBalls3)
    {
        var luFeiData = roleService.GetLuFeiData(luFeiId);
        if (luFeiData == null)
        {
            luFeiData = roleService.GetCharacterDefaultLuFei("");
        }

        changeCharacterSkin(model, luFeiData, EyeBalls1, Mouth2, EyeShadow0, EyeBalls3);
    }

    /// <summary>
    /// Null detail arguments fall back through ?? to the matching DetailPreference entry. The
    /// detail changes run inside the completion callback, so their textures land on the materials
    /// the swap has just put in place. If the model has no renderers, the callback never runs and
    /// no detail is changed.
    /// </summary>
    public static void changeCharacterSkin(GameObject model, LuFeiData luFeiData,
        ILuFeiDetailData EyeBalls1 = null,
        ILuFeiDetailData Mouth2 = null,
        ILuFeiDetailData EyeShadow0 = null,
        ILuFeiDetailData EyeBalls3 = null)
    {
        ChangeGameObjectSkinMatertials(model, luFeiData.GoodListID, () =>
        {
            changeCharacterLeftEyesBall(model, EyeBalls1 ?? luFeiData.DetailPreference.EyeBalls1);
            changeCharacterMouth(model, Mouth2 ?? luFeiData.DetailPreference.Mouth2);
            changeCharacteraEyeShadow(model, EyeShadow0 ?? luFeiData.DetailPreference.EyeShadow0);
            changeCharacterRightEyesBall(model, EyeBalls3 ?? luFeiData.DetailPreference.EyeBalls3);
        });
    }
    /// <summary>
    /// Same flow as the data-object overload, but null or empty strings choose the preference. A
    /// non-empty string is treated as a goods-list id and resolved through the role service.
    /// </summary>
    public static void changeCharacterSkin(GameObject model, LuFeiData dbskin,
        string EyeBalls1, string Mouth2, string EyeShadow0, string EyeBalls3)
    {
        ChangeGameObjectSkinMatertials(model, dbskin.GoodListID, () =>
        {
            if (string.IsNullOrEmpty(EyeBalls1))
            {
                changeCharacterLeftEyesBall(model, dbskin.DetailPreference.EyeBalls1);
            }
            else
            {
                changeCharacterLeftEyesBall(model, EyeBalls1);
            }

            if (string.IsNullOrEmpty(Mouth2))
            {
                changeCharacterMouth(model, dbskin.DetailPreference.Mouth2);
            }
            else
            {
                changeCharacterMouth(model, Mouth2);
            }

            if (string.IsNullOrEmpty(EyeShadow0))
            {
                changeCharacteraEyeShadow(model, dbskin.DetailPreference.EyeShadow0);
            }
            else
            {
                changeCharacteraEyeShadow(model, EyeShadow0);
            }

            if (string.IsNullOrEmpty(EyeBalls3))
            {
                changeCharacterRightEyesBall(model, dbskin.DetailPreference.EyeBalls3);
            }
            else
            {
                changeCharacterRightEyesBall(model, EyeBalls3);
            }
        });
    }

    /// <summary>
    /// Dispatches on DetailType with direct casts, so a DetailType that disagrees with the object's
    /// runtime type throws InvalidCastException. Types not listed are ignored. EyeBall and EyeBall2
    /// share the eyeball data class and differ only in which eye they target.
    /// </summary>
    public static void ChangeCharacterSkinDetail(GameObject model, ILuFeiDetailData luFeiDetailData)
    {
        switch (luFeiDetailData.DetailType)
        {
            case LuFeiDetailType.EyeShadow:
                changeCharacteraEyeShadow(model, (LuFeiDetailData_EyesShadow) luFeiDetailData);
                break;
            case LuFeiDetailType.EyeBall:
                changeCharacterLeftEyesBall(model, (LuFeiDetailData_Eyesball) luFeiDetailData);
                break;
            case LuFeiDetailType.EyeBall2:
                changeCharacterRightEyesBall(model, (LuFeiDetailData_Eyesball) luFeiDetailData);
                break;
            case LuFeiDetailType.Mouth:
                changeCharacterMouth(model, (LuFeiDetailData_Mouth) luFeiDetailData);
                break;
        }
    }

    /// <summary>
    /// Uses an as-cast, so null or a different detail type is silently skipped.
    /// </summary>
    public static void changeCharacterLeftEyesBall(GameObject modelName, ILuFeiDetailData luFeiDetailData)
    {
        var eyesball = luFeiDetailData as LuFeiDetailData_Eyesball;
        if (eyesball != null)
        {
            changeCharacterLeftEyesBall(modelName, eyesball);
        }
    }

    public static void changeCharacterRightEyesBall(GameObject modelName, ILuFeiDetailData luFeiDetailData)
    {
        var eyesball = luFeiDetailData as LuFeiDetailData_Eyesball;
        if (eyesball != null)
        {
            changeCharacterRightEyesBall(modelName, eyesball);
        }
    }

    /// <summary>
    /// Targets only the left-eye node found through ModelNodeAttrs on the model root, and uses the
    /// left texture id on materials whose names contain "eyesball".
    /// </summary>
    static void changeCharacterLeftEyesBall(GameObject modelName, LuFeiDetailData_Eyesball eyesball)
    {
        var texture_path = "eyesball";
        changeGameobjectTextureByIndexName(
            modelName.transform.GetComponent<ModelNodeAttrs>().trsfRootLeftEye.gameObject, eyesball.LeftTextrueID,
            texture_path);
    }

    /// <summary>
    /// Mirror of the left-eye version, using the right-eye node and RightTextrueID.
    /// </summary>
    static void changeCharacterRightEyesBall(GameObject modelName, LuFeiDetailData_Eyesball eyesball)
    {
        var texture_path = "eyesball";
        changeGameobjectTextureByIndexName(
            modelName.transform.GetComponent<ModelNodeAttrs>().trsfRootRightEye.gameObject, eyesball.RightTextrueID,
            texture_path);
    }

    public static void changeCharacterMouth(GameObject modelName, ILuFeiDetailData luFeiDetailData)
    {
        var mouth = luFeiDetailData as LuFeiDetailData_Mouth;
        if (mouth != null)
        {
            changeCharacterMouth(modelName, mouth);
        }
    }

    /// <summary>
    /// Applies to the whole model rather than to a sub-node, matching materials whose names contain
    /// "zui".
    /// </summary>
    static void changeCharacterMouth(GameObject modelName, LuFeiDetailData_Mouth mouth)
    {
        var mouth_path = "zui";
        var skin_ResourcePath0 = mouth.TextrueID;
        changeGameobjectTextureByIndexName(modelName, skin_ResourcePath0, mouth_path);
    }

    public static void changeCharacteraEyeShadow(GameObject modelName, ILuFeiDetailData luFeiDetailData)
    {
        var eyesShadow = luFeiDetailData as LuFeiDetailData_EyesShadow;
        if (eyesShadow != null)
        {
            changeCharacteraEyeShadow(modelName, eyesShadow);
        }
    }

    /// <summary>
    /// One texture id feeds two material-name matches, "yanying" and "JieMao". The SaiHong node is
    /// shown and textured only when LianTextrueID is non-empty and not "none"; in every other case
    /// it is hidden, so a previous blush does not linger.
    /// </summary>
    static void changeCharacteraEyeShadow(GameObject modelName, LuFeiDetailData_EyesShadow eyesShadow)
    {
        changeGameobjectTextureByIndexName(modelName, eyesShadow.TextrueID, "yanying");
        changeGameobjectTextureByIndexName(modelName, eyesShadow.TextrueID, "JieMao");
        
        var saihong = modelName.transform.GetComponent<ModelNodeAttrs>().trsfRootSaiHong.gameObject;
        if (!string.IsNullOrEmpty(eyesShadow.LianTextrueID) && (eyesShadow.LianTextrueID != "none"))
        {
            UIViewEx.SetActiveEx(saihong, true);
            changeGameobjectTextureByIndexName(saihong, eyesShadow.LianTextrueID, "c00_f00Saihong");
        }
        else
        {
            UIViewEx.SetActiveEx(saihong, false);
        }
    }

    /// <summary>
    /// Whatever the lookup returns goes through the as-cast overload, so an unknown id or a result
    /// of the wrong detail type changes nothing.
    /// </summary>
    public static void changeCharacterLeftEyesBall(GameObject modelName, string goodsListId)
    {
        changeCharacterLeftEyesBall(modelName, roleService.GetLuFeiDetailDataByGoodsId(goodsListId));
    }

    public static void changeCharacterRightEyesBall(GameObject modelName, string goodsListId)
    {
        changeCharacterRightEyesBall(modelName, roleService.GetLuFeiDetailDataByGoodsId(goodsListId));
    }

    public static void changeCharacterMouth(GameObject modelName, string goodsListId)
    {
        changeCharacterMouth(modelName, roleService.GetLuFeiDetailDataByGoodsId(goodsListId));
    }

    public static void changeCharacteraEyeShadow(GameObject modelName, string goodsListId)
    {
        changeCharacteraEyeShadow(modelName, roleService.GetLuFeiDetailDataByGoodsId(goodsListId));
    }

    /// <summary>
    /// Collects skinned and plain mesh renderers, inactive ones included, under the given object.
    /// If there are none, no texture load starts.
    /// </summary>
    static void changeGameobjectTextureByIndexName(GameObject model, string skin_ResourcePath, string name)
    {
        var skins = new List<Renderer>();
        skins.AddRange(model.GetComponentsInChildren<SkinnedMeshRenderer>(true));
        skins.AddRange(model.GetComponentsInChildren<MeshRenderer>(true));

        if (skins.Count > 0)
        {
            // The renderer list travels as the load's state argument and reaches the callback as
            // its parameter. For example, "yanying" with id X loads "Texture/MakeUpTexture/X" and
            // sets it on a material such as one named "c00_yanying01".
            ResourceManager.LoadTexture2D<List<Renderer>>("Texture/MakeUpTexture/" + skin_ResourcePath, skins,
                (tex, skins) =>
                {
                    foreach (var skin in skins)
                    {
                        // The Unity bool check skips renderers that have been destroyed.
                        if (skin)
                        {
                            Material mat = null;
                            // Only the first material on each renderer whose name contains the
                            // fragment receives the texture; later matches on the same renderer
                            // are left alone.
                            foreach (var m in skin.materials)
                            {
                                if (m && m.name.IndexOfEx(name) > -1)
                                {
                                    mat = m;
                                    break;
                                }
                            }

                            if (mat)
                            {
                                mat.SetTexture(MainTex, tex);
                            }
                        }
                    }
                });
        }
    }

    /// <summary>
    /// The change runs synchronously, so onComplete has already run by the time this returns,
    /// unless the model has no renderers.
    /// </summary>
    static void ChangeGameObjectSkinMatertials(GameObject model, string skinId, Action onComplete)
    {
       var changer = new SkinChanger(model, skinId, onComplete);
       changer.StartChange();
    }

    /// <summary>
    /// Holds the model, skin id and callback for a single material swap, and clears them once the
    /// swap completes.
    /// </summary>
    class SkinChanger : IDisposable
    {
        private GameObject model;
        private string skinId;
        private Action onComplete;

        
        public SkinChanger(GameObject model, string skinId, Action onComplete)
        {
            this.model = model;
            this.skinId = skinId;
            this.onComplete = onComplete;
        }

        public void StartChange()
        {
            var skins = new List<Renderer>();
            skins.AddRange(model.GetComponentsInChildren<SkinnedMeshRenderer>(true));
            skins.AddRange(model.GetComponentsInChildren<MeshRenderer>(true));

            // Returning here skips both onComplete and Dispose.
            if (skins.Count == 0)
            {
                return;
            }

            // Resolves all three replacement materials once, before any renderer is visited.
            CheckSkinMaterPath(skinId, out var newSkinMaterial, out var newYanYingMaterial, out var newZuiMaterial);

            void ChangeSkinMaterial(Renderer part)
            {
                if (!part)
                {
                    return;
                }

                // Builds a full replacement array of the same length, because a renderer's
                // materials can only be set as a whole array. Slots that do not match keep their
                // existing material.
                Material[] materials = new Material[part.materials.Length];
                bool changed = false;
                for (int i = 0; i < materials.Length; i++)
                {
                    var material = part.materials[i];
                    if (material)
                    {
                        // Checks run in the order skin, yanying, zui, and the first fragment found
                        // wins. For example, a slot named "c00_skin (Instance)" becomes
                        // newSkinMaterial.
                        if (material.name.IndexOfEx("c00_skin") > -1)
                        {
                            materials[i] = newSkinMaterial;
                            changed = true;
                            continue;
                        }
                        else if (material.name.IndexOfEx("c00_yanying") > -1)
                        {
                            materials[i] = newYanYingMaterial;
                            changed = true;
                            continue;
                        }
                        else if (material.name.IndexOfEx("c00_zui") > -1)
                        {
                            materials[i] = newZuiMaterial;
                            changed = true;
                            continue;
                        }
                    }

                    materials[i] = material;
                }

                // The array is reassigned only if at least one slot matched, so renderers without
                // these materials are untouched.
                if (changed)
                {
                    part.materials = materials;
                }
            }

            foreach (var part in skins)
            {
                ChangeSkinMaterial(part);
            }
            
            // The callback runs after every renderer has been swapped, which is why the detail
            // textures that follow hit the new materials.
            onComplete?.Invoke();
            
            Dispose();
        }

        public void Dispose()
        {
            model = null;
            skinId = null;
            onComplete = null;
        }
    }

    /// <summary>
    /// The property id is looked up once and reused for every texture assignment.
    /// </summary>
    static readonly int MainTex = Shader.PropertyToID("_MainTex");

    /// <summary>
    /// Three parallel switches map the skin id to a material set: "k003" gives c00_skin03,
    /// c00_yanying03 and c00_zui03. Any other id, null included, falls to the 00 set.
    /// </summary>
    static void CheckSkinMaterPath(string skinId, out Material skinMaterPath, out Material eyesShadowMaterPath, out Material mouthMaterPath)
    {
        switch (skinId)
        {
            case "k001":
                skinMaterPath = ObjectHolder.Holder.c00_skin01;
                break;
            case "k002":
                skinMaterPath = ObjectHolder.Holder.c00_skin02;
                break;
            case "k003":
                skinMaterPath = ObjectHolder.Holder.c00_skin03;
                break;
            case "k004":
                skinMaterPath = ObjectHolder.Holder.c00_skin04;
                break;
            default:
                skinMaterPath = ObjectHolder.Holder.c00_skin00;
                break;
        }

        switch (skinId)
        {
            case "k001":
                eyesShadowMaterPath = ObjectHolder.Holder.c00_yanying01;
                break;
            case "k002":
                eyesShadowMaterPath = ObjectHolder.Holder.c00_yanying02;
                break;
            case "k003":
                eyesShadowMaterPath = ObjectHolder.Holder.c00_yanying03;
                break;
            case "k004":
                eyesShadowMaterPath = ObjectHolder.Holder.c00_yanying04;
                break;
            default:
                eyesShadowMaterPath = ObjectHolder.Holder.c00_yanying00;
                break;
        }

        switch (skinId)
        {
            case "k001":
                mouthMaterPath = ObjectHolder.Holder.c00_zui01;
                break;
            case "k002":
                mouthMaterPath = ObjectHolder.Holder.c00_zui02;
                break;
            case "k003":
                mouthMaterPath = ObjectHolder.Holder.c00_zui03;
                break;
            case "k004":
                mouthMaterPath = ObjectHolder.Holder.c00_zui04;
                break;
            default:
                mouthMaterPath = ObjectHolder.Holder.c00_zui00;
                break;
        }
    }
}
