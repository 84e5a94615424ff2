/*
 * Holds a character model's anchor transforms and drives its look and pose. The static
 * changeCharacterSkin overloads first swap the skin, yanying and zui materials on every renderer
 * under the model through SkinChanger. In that step's completion callback they set detail textures
 * by loading a texture and assigning it to materials whose names contain a given fragment. Detail
 * data arrives either as a goods id, resolved through the role service, or as ILuFeiDetailData,
 * which is type-tested before use. On the instance side, PlayShanZhiAnimator resolves a pose
 * config, swaps the Animator controller, places the weapon root, and can spawn a temporary prefab
 * that hides this object until FinishQianZhiDongHua destroys it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using BrireRel;

/// <summary>
/// The public Transform fields are the nodes that children are parented under, toggled, or searched
/// for renderers. Several static methods fetch this component from a model's root object to reach
/// them, so that root must carry it.
/// </summary>
public class ModelNodeAttrs : MatAttr
{
    public Transform trsfRootSMR;
    public Transform trsfRootFace;
    public Transform trsfRootWeapon;
    public Transform trsfRootDianDiao;
    public Transform trsfRootTuowei;
    public Transform trsfRootBone;
    public Transform trsfRootShadow;
    public Transform trsfRootRightEye;
    public Transform trsfRootLeftEye;
    public Transform trsfRootSaiHong;
    public Transform trsfRootDaoGuang;
    public Transform TSMGWorldJoint;
    /// <summary>
    /// Cached property id for _MainTex, used by SetTexture in the texture-load callback instead of
    /// the string name.
    /// </summary>
    static readonly int MainTex = Shader.PropertyToID("_MainTex");


    ISwitchAnimationPlayer animationPlayer;
    public ISwitchAnimationPlayer AnimationPlayer
    {
        get
        {
            // Looked up on first access from the first child of this transform and then cached.
            // GetChild(0) throws if there is no child. If the child lacks the component, the field
            // stays null and the lookup repeats on the next access.
            if (animationPlayer == null)
            {
                animationPlayer = transform.GetChild(0).GetComponent<ISwitchAnimationPlayer>();
            }
            return animationPlayer;
        }
    }
    /// <summary>
    /// Fetched from the service factory on every access rather than stored.
    /// </summary>
    ShanZhiManager mShanZhiManager => JinxServiceFactory.SharedJinxServiceFactory().GetShanZhiDataService();

    [SerializeField]
    private ZiTaiSpecialObjLoader ziTaiSpecialObjLoader;
    public void DestroyChilds4Trsf(Transform trsf)
    {
        if (trsf.childCount <= 0) return;
        // DestroyImmediate removes the child from the hierarchy at once, so childCount drops on
        // each pass and index 0 is always the next child. With the deferred Destroy, childCount
        // would not drop within this loop.
        while (true)
        {
            if (trsf.childCount <= 0)
                break;
            DestroyImmediate(trsf.GetChild(0).gameObject);
        }

        trsf.DetachChildren();
    }

    public void AddChild4Weapon(Transform trsfChild)
    {
        // Old children are destroyed first, so after this call trsfChild is the only child of the
        // weapon root.
        DestroyChilds4Trsf(trsfRootWeapon);
        MgrCombineSkin.SetParent(trsfChild, trsfRootWeapon);
    }

    public void AddChild4Tuowei(Transform trsfChild)
    {
        // Same replace-then-parent order as the weapon root, applied to the trail root.
        DestroyChilds4Trsf(trsfRootTuowei);
        MgrCombineSkin.SetParent(trsfChild, trsfRootTuowei);
    }

    public void ControlFaceShow(bool _isShow)
    {
        trsfRootFace.gameObject.SetActive(_isShow);
    }

    static RoleService roleService => JinxServiceFactory.SharedJinxServiceFactory().GetJinxRoleService();
    /// <summary>
    /// 修改角色皮肤
    /// </summary>
    /// <param name="modelName"> 角色model </param>
    /// <param name="luFeiId"> 角色ID </param>
    /// <param name="EyeBalls1"> 左眼珠ID </param>
    /// <param name="Mouth2"> 嘴ID </param>
    /// <param name="EyeShadow0"> 眼睛ID </param>
    public static void changeCharacterSkin(GameObject model, string luFeiId, string EyeBalls1,string Mouth2,string EyeShadow0 ,string EyeBalls3)
    {
        // An unknown id falls back to the default data, requested with an empty string. The detail
        // ids stay strings, so the string overload below runs and treats empty ones as "use
        // DetailPreference".
        var luFeiData = roleService.GetLuFeiData(luFeiId);
        if (luFeiData == null)
        {
            luFeiData = roleService.GetCharacterDefaultLuFei("");
        }
        changeCharacterSkin(model, luFeiData,EyeBalls1,Mouth2,EyeShadow0,EyeBalls3);
    }

    /// <summary>
    /// Each null detail argument falls back to the matching DetailPreference entry of luFeiData.
    /// The detail changes run inside the callback, which fires after every renderer's materials
    /// have been replaced, so the textures land on the new yanying and zui materials rather than on
    /// discarded ones.
    /// </summary>
    public static void changeCharacterSkin(GameObject model, LuFeiData luFeiData, ILuFeiDetailData EyeBalls1 = null, ILuFeiDetailData Mouth2 = null, ILuFeiDetailData EyeShadow0 = null, ILuFeiDetailData EyeBalls3 = null)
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
    /// 修改角色皮肤
    /// </summary>
    /// <param name="modelName"> 角色model </param>
    /// <param name="luFeiId"> 角色ID </param>
    /// <param name="EyeBalls1"> 左眼珠ID </param>
    /// <param name="Mouth2"> 嘴ID </param>
    /// <param name="EyeShadow0"> 眼睛ID </param>
    [System.Runtime.CompilerServices.OverloadResolutionPriority(1)] // 四个 null 时走这里（两个重载此时结果相同）
    public static void changeCharacterSkin(GameObject model, LuFeiData dbskin, string EyeBalls1 ,string Mouth2 ,string EyeShadow0 ,string EyeBalls3)
    {
        // An empty or null id uses the DetailPreference value; any other id is resolved as a goods
        // id. Example: EyeBalls1 = "" and Mouth2 = "m1" gives the preferred left eyeball and the
        // mouth from goods m1.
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

    public static void ChangeCharacterSkinDetail(GameObject model, ILuFeiDetailData luFeiDetailData)
    {
        // The casts follow DetailType, so a DetailType that disagrees with the runtime type throws
        // InvalidCastException. An eyeball record sets both eyes, from its left and right texture
        // ids. Any other DetailType does nothing.
        switch (luFeiDetailData.DetailType)
        {
            case LuFeiDetailType.EyeShadow:
                changeCharacteraEyeShadow(model, (LuFeiDetailData_EyesShadow)luFeiDetailData);
                break;
            case LuFeiDetailType.EyeBall:
                changeCharacterLeftEyesBall(model, (LuFeiDetailData_Eyesball)luFeiDetailData);
                changeCharacterRightEyesBall(model, (LuFeiDetailData_Eyesball)luFeiDetailData);
                break;
            case LuFeiDetailType.Mouth:
                changeCharacterMouth(model, (LuFeiDetailData_Mouth)luFeiDetailData);
                break;
        }
    }
    /// <summary>
    /// 修改 左眼珠
    /// </summary>
    /// <param name="modelName"></param>
    /// <param name="EyesBall1"></param>
    public static void changeCharacterLeftEyesBall(GameObject modelName, ILuFeiDetailData leftEyesBall)
    {
        // A null value or any detail that is not an eyeball record is ignored without error.
        if (leftEyesBall is LuFeiDetailData_Eyesball eyesBall)
        {
            changeCharacterLeftEyesBall(modelName, eyesBall);
        }
    }


    public static void changeCharacterRightEyesBall(GameObject modelName, ILuFeiDetailData rightEyesBall)
    {
        if (rightEyesBall is LuFeiDetailData_Eyesball eyesBall)
        {
            changeCharacterRightEyesBall(modelName, eyesBall);
        }
    }


    static void changeCharacterLeftEyesBall(GameObject modelName, LuFeiDetailData_Eyesball EyesBall)
    {
        String changeTexturePartName = "eyesball";
        // Reads the eye node through this component on the model root. Only renderers under that
        // node are searched, for materials whose names contain eyesball.
        changeGameobjectTextureByIndexName(modelName.transform.GetComponent<ModelNodeAttrs>().trsfRootRightEye.gameObject, EyesBall.LeftTextrueID, changeTexturePartName);
    }

    static void changeCharacterRightEyesBall(GameObject modelName, LuFeiDetailData_Eyesball EyesBall)
    {
        String changeTexturePartName = "eyesball";
        changeGameobjectTextureByIndexName(modelName.transform.GetComponent<ModelNodeAttrs>().trsfRootLeftEye.gameObject, EyesBall.RightTextrueID, changeTexturePartName);
    }

    public static void changeCharacterMouth(GameObject modelName, ILuFeiDetailData luFeiDetailData)
    {
        if (luFeiDetailData is LuFeiDetailData_Mouth mouth)
        {
            changeCharacterMouth(modelName, mouth);
        }
    }

    static void changeCharacterMouth(GameObject modelName, LuFeiDetailData_Mouth mouth)
    {
        // Searches every renderer under the whole model, so each renderer's first material whose
        // name contains zui gets the texture.
        var changeTexturePartName = "zui";
        var texturePath =mouth.TextrueID;
        changeGameobjectTextureByIndexName(modelName, texturePath, changeTexturePartName);
    }

    public static void changeCharacteraEyeShadow(GameObject modelName, ILuFeiDetailData luFeiDetailData)
    {
        if (luFeiDetailData is LuFeiDetailData_EyesShadow eyesShadow)
        {
            changeCharacteraEyeShadow(modelName, eyesShadow);
        }
    }

    static void changeCharacteraEyeShadow(GameObject modelName, LuFeiDetailData_EyesShadow eyesShadow)
    {
        // One texture id is applied to both the yanying and the JieMao materials.
        string texturePath = eyesShadow.TextrueID;
        changeGameobjectTextureByIndexName(modelName, texturePath, "yanying");
        changeGameobjectTextureByIndexName(modelName, texturePath, "JieMao");

        GameObject trsfSaiHong = modelName.transform.GetComponent<ModelNodeAttrs>().trsfRootSaiHong.gameObject;
        // trsfRootSaiHong is shown and textured only when LianTextrueID is non-empty and not the
        // literal "none". Otherwise it is hidden, and its earlier texture is left in place.
        if (!string.IsNullOrEmpty(eyesShadow.LianTextrueID) && eyesShadow.LianTextrueID != "none")
        {
            trsfSaiHong.SetActiveEx(true);
            changeGameobjectTextureByIndexName(trsfSaiHong, eyesShadow.LianTextrueID, "c00_f00Saihong");
        }
        else
        {
            trsfSaiHong.SetActiveEx(false);
        }
    }

    public static void changeCharacterLeftEyesBall(GameObject modelName, string leftGoods)
    {
        // Whatever the role service returns goes to the type-testing overload, which ignores a
        // null or mismatched result.
        changeCharacterLeftEyesBall(modelName, roleService.GetLuFeiDetailDataByGoodsId(leftGoods));
    }

    public static void changeCharacterRightEyesBall(GameObject modelName, string rightGoods)
    {
        changeCharacterRightEyesBall(modelName, roleService.GetLuFeiDetailDataByGoodsId(rightGoods));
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
    /// 根据索引值修改物体的纹理
    /// </summary>
    /// <param name="model"></param>
    /// <param name="texturePath"></param>
    /// <param name="name"></param>
    private static void changeGameobjectTextureByIndexName(GameObject model, string skin_ResourcePath, string name)
    {
        // Collects skinned and plain mesh renderers, including inactive ones. The texture path is
        // Texture/MakeUpTexture/ plus the id, and the renderer list is passed through the loader
        // and comes back as skins.
        var _nodes = new System.Collections.Generic.List<Renderer>();
        _nodes.AddRange(model.GetComponentsInChildren<SkinnedMeshRenderer>(true));
        _nodes.AddRange(model.GetComponentsInChildren<MeshRenderer>(true));
        // With no renderers, no texture is requested.
        if (_nodes.Count > 0)
        {
            ResourceManager.LoadTexture2D<System.Collections.Generic.List<Renderer>>("Texture/MakeUpTexture/" + skin_ResourcePath, _nodes, (tex, skins) =>
            {
                foreach (var skin in skins)
                {
                    // Unity's bool test skips renderers destroyed while the load was pending.
                    if (skin)
                    {
                        Material findMat = null;
                        foreach (var mat in skin.materials)
                        {
                            // Matching is by substring, and only the first matching material per
                            // renderer is changed. A renderer with no match is left alone.
                            if (mat && mat.name.IndexOfEx(name) > -1)
                            {
                                findMat = mat;
                                break;
                            }
                        }

                        if (findMat)
                        {
                            findMat.SetTexture(MainTex, tex);
                        }
                    }
                }
            });
        }
    }
    /// <summary>
    /// Holds the model, skin id and callback for one material swap. StartChange does the work,
    /// invokes the callback and then clears its references through Dispose, so each instance serves
    /// one swap.
    /// </summary>
    private class SkinChanger : IDisposable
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
            var parts = new System.Collections.Generic.List<Renderer>();
            parts.AddRange(model.GetComponentsInChildren<SkinnedMeshRenderer>(true));
            parts.AddRange(model.GetComponentsInChildren<MeshRenderer>(true));
            // With no renderers, this returns before the callback, so no detail textures are
            // applied either.
            if (parts.Count == 0)
            {
                return;
            }
            Material newSkinMaterial;
            Material newYanYingMaterial;
            Material newZuiMaterial;
            // Copies the renderer's material array, replacing entries whose names contain
            // c00_skin, c00_yanying or c00_zui. The checks run in that order, so a name containing
            // two of these takes the first. Null slots stay null. The array is written back only
            // when something changed. Example: [c00_skin (Instance), hair, c00_zui] becomes [new
            // skin, hair, new mouth].
            void ChangeSkinMaterial(Renderer part)
            {
                if (!part)
                {
                    return;
                }
                var materials = new Material[part.materials.Length];
                Material mat;
                bool modified = false;
                for (int i = 0; i < materials.Length; i++)
                {
                    mat = part.materials[i];
                    if (mat)
                    {
                        if (mat.name.IndexOfEx("c00_skin") > -1)
                        {
                            materials[i] = newSkinMaterial;
                            modified = true;
                        }
                        else if (mat.name.IndexOfEx("c00_yanying") > -1)
                        {
                            materials[i] = newYanYingMaterial;
                            modified = true;
                        }
                        else if (mat.name.IndexOfEx("c00_zui") > -1)
                        {
                            materials[i] = newZuiMaterial;
                            modified = true;
                        }
                        else
                        {
                            materials[i] = mat;
                        }
                    }
                }
                if (modified)
                {
                    part.materials = materials;
                }
            }
            // The local function reads these three materials, so C# requires them assigned before
            // the loop's first call. The out parameters do that here.
            CheckSkinMaterPath(skinId, out newSkinMaterial, out newYanYingMaterial, out newZuiMaterial);
            foreach (var part in parts)
            {
                ChangeSkinMaterial(part);
            }
            // The callback runs synchronously after every renderer is updated. The skin-change
            // overloads rely on this order for their detail textures.
            if (onComplete != null)
            {
                onComplete();
            }
            Dispose();
        }

        public void Dispose()
        {
            model = null;
            skinId = null;
            onComplete = null;
        }
    }
    private static void ChangeGameObjectSkinMatertials(GameObject model, string skinId, Action onComplete)
    {
        SkinChanger changer = new SkinChanger(model, skinId, onComplete);
        changer.StartChange();
    }
    private static void CheckSkinMaterPath(string skinId, out Material skinMaterPath, out Material eyesShadowMaterPath, out Material mouthMaterPath)
    {
        // Ids k001 to k004 select the 01 to 04 variants. Any other id, including null, which a C#
        // switch sends to default, selects the 00 set. Example: k003 gives c00_skin03,
        // c00_yanying03 and c00_zui03.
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

    public void JinxShowFerverTuoWei(bool isFever)
    {
    }

    public void JinxShowOrHideTuoWei(bool IsShow)
    {
        trsfRootTuowei.gameObject.SetActive(IsShow);
    }

    public void Awake()
    {
        // Only in the scene named SC_Game, the first GameobjectRotationControl and first
        // CapsuleCollider on this object are removed. Destroy takes effect at the end of the
        // frame, not at once.
        if (UnityEngine.SceneManagement.SceneManager.GetActiveScene().name=="SC_Game")
        {
            if (this.gameObject.GetComponent<GameobjectRotationControl>())
            {
               
                Destroy(this.gameObject.GetComponent<GameobjectRotationControl>());
            }
            if (this.gameObject.GetComponent<CapsuleCollider>())
            {
               
                Destroy(this.gameObject.GetComponent<CapsuleCollider>());
            }
        }
        
    }

    #region 山治模块
    //重新装备时候调用
    public void OnChangePart(string partId)
    {
        var partData = mShanZhiManager.GetPartDataByEquipPathId(partId);
        // Resolves the part data by equip path id and hands it to the IPartData overload.
        OnChangePart(partData);
    }
    public void OnChangePart(IPartData partData)
    {
    }




    /// <summary>
    ///  在进入场景、操作姿态栏、进入攻击领域、移动到指定坐标后 等情况 
    /// 来检查是否需要播放山治姿态的动画
    /// </summary>
    public void CheckNeedPlayShanZhiAnimator(Action<bool> onFinishChangeZiTai, bool needPlayQianZhi, IList<IPartData> curPartList = null)
    {
        string curZiTaiId = mShanZhiManager.GetCurEquipPose();
        string jinxUserId = JinxServiceFactory.SharedJinxServiceFactory().GetJinxUserInfoService().GetJinxUserId();
        // When the equipped pose id and the user id are both non-empty and the user id is not
        // "-1", two values are compared. Both the id and the IsGotShanZhiPose result go through
        // FaLaoHuHang.JieFaLaoZi with the user id removed. If they differ, the pose id is cleared,
        // and an empty id is what gets played.
        if (!string.IsNullOrEmpty(curZiTaiId) && !string.IsNullOrEmpty(jinxUserId) && !("-1").Equals(jinxUserId))
        {
            var curZiTaiWithoutUserId = FaLaoHuHang.JieFaLaoZi(mShanZhiManager.IsGotShanZhiPose(curZiTaiId)).Replace(jinxUserId, "");
            curZiTaiId = FaLaoHuHang.JieFaLaoZi(curZiTaiId).Replace(jinxUserId, "");
            if (!curZiTaiWithoutUserId.Equals(curZiTaiId))
            {
                curZiTaiId = "";
            }
        }
        // The weapon id always comes from the default ZuoLuo's UniqueIdInt.
        int curWeaponId = JinxServiceFactory.SharedJinxServiceFactory().GetZuoLuoDataService().GetDefaultZuoLuo().UniqueIdInt;
        PlayShanZhiAnimator(curZiTaiId, curWeaponId, onFinishChangeZiTai, needPlayQianZhi, curPartList);
    }

    public void PlayShanZhiAnimator(string ziTaiId, int weaponId, Action<bool> onFinishChangeZiTai, bool needPlayQianZhi, IList<IPartData> curPartList)
    {
        ShanZhiZiTaiConfig data = mShanZhiManager.GetShanZhiZiTaiConfig(ziTaiId);
        // A null config passes through unchanged and leads to the reset branch of the overload
        // below.
        if (data != null)
        {
            // Two pose ids get their config wrapped. Pose_e66 is wrapped with the entry at index 0
            // of GetYuSheDatas, and Pose_e84 is wrapped in ShanZhiZiTaiConfig_Sailor.
            if (data.ZiTaiId == "Pose_e66")
            {
                data = new ShanZhiZiTaiConfig_HenShin(data, mShanZhiManager.GetYuSheDatas()[0]);
            }
            else if (data.ZiTaiId == "Pose_e84")
            {
                data = new ShanZhiZiTaiConfig_Sailor(data);
            }
        }

        PlayShanZhiAnimator(data, weaponId, onFinishChangeZiTai, needPlayQianZhi, curPartList);
    }

    /// <summary>
    /// 按姿态配置播放动画，并摆放武器节点
    /// </summary>
    /// <param name="data">姿态</param>
    /// <param name="weaponId">武器id</param>
    /// <param name="onFinishChangeZiTai">播放之后执行某些方法，委托、回调</param>
    /// <param name="needPlayQianZhi">需要播放部分部位切换 的 动画  这个效果是要在 山治新姿态播完之后 叠加播放的</param>
    public void PlayShanZhiAnimator(ShanZhiZiTaiConfig data, int weaponId, Action<bool> onFinishChangeZiTai, bool needPlayQianZhi = false, IList<IPartData> curPartList = null)
    {
        // A temporary object from an earlier call is destroyed, and this object shown again,
        // before the new pose is applied.
        FinishQianZhiDongHua();
        RuntimeAnimatorController runtimeAnimatorController = null;
        if (data != null)
        {
            runtimeAnimatorController = ObjectHolder.Holder.GetCharacterAnimator(data.AnimatorType);
        }
        // Without a part list, the default equipment parts are used, taking each entry's Value.
        if (curPartList == null)
        {
            curPartList = JinxServiceFactory.SharedJinxServiceFactory().GetShanZhiDataService().GetDefaultEquipmentParts().ToList(x => x.Value);
        }
        // The controller decides the branch: a null config and an AnimatorType with no controller
        // both take the reset path.
        if (runtimeAnimatorController != null)
        {
            AnimationPlayer.objAnimator.runtimeAnimatorController = runtimeAnimatorController;
            // With clip name "0", no Play call is made, and the newly set controller stays in its
            // entry state.
            if (!data.AnimatorClipName.Equals("0"))
            {
                AnimationPlayer.objAnimator.Play(data.AnimatorClipName);
            }
            // The bool tells the caller whether the weapon may be shown in this pose.
            onFinishChangeZiTai?.Invoke(data.OnAnimatorCanShowWeapon);

            if (ziTaiSpecialObjLoader != null)
            {
                ziTaiSpecialObjLoader.OnChangeZiTaiCallback(data, curPartList);
                // Rebind runs after the special objects change, so the Animator re-resolves its
                // bindings against the updated hierarchy.
                AnimationPlayer.objAnimator.Rebind();
            }

            var locate_data = JinxServiceFactory.SharedJinxServiceFactory().GetShanZhiDataService().GetShanZhiZiTaiWeaponLocateConfig(data.ZiTaiId, weaponId);
            // A missing placement config falls back to zero position and rotation with unit scale,
            // the same values the reset branch sets.
            if (locate_data == null)
            {
                locate_data = new ShanZhiZiTaiWeaponLocateConfig
                {
                    Position = Vector3.zero,
                    EulerAngles = Vector3.zero,
                    Scale = Vector3.one
                };
            }
            trsfRootWeapon.localPosition = locate_data.Position;
            trsfRootWeapon.localEulerAngles = locate_data.EulerAngles;
            trsfRootWeapon.localScale = locate_data.Scale;
            // The extra animation starts last, after the weapon root is placed.
            if (needPlayQianZhi)
            {
                PlayQianZhiDongHua(data);
            }
        }
        else
        {
            // Reset path: default animator, the callback receives true, the weapon root goes to
            // identity placement, and the special-object loader gets a null config.
            AnimationPlayer.ResetRuntimeAnimator();
            onFinishChangeZiTai?.Invoke(true);
            trsfRootWeapon.localPosition = Vector3.zero;
            trsfRootWeapon.localEulerAngles = Vector3.zero;
            trsfRootWeapon.localScale = Vector3.one;
            if (ziTaiSpecialObjLoader != null)
            {
                ziTaiSpecialObjLoader.OnChangeZiTaiCallback(null, curPartList);
            }
        }
    }
    void PlayQianZhiDongHua(ShanZhiZiTaiConfig data)
    {
        // A path of "0" means nothing to play.
        if (data.QianZhiAnimatorPath != "0")
        {
            ResourceManager.LoadPrefab(data.QianZhiAnimatorPath, (gameobject) =>
            {
                gobjQianZhiDongHua = gameobject;
                if (gobjQianZhiDongHua != null)
                {
                    // The prefab is requested with this object's parent and given this object's
                    // local position, rotation, scale and layer, so it stands in the same spot.
                    // The prefab must carry AbsCharacterQianZhiAnimator, or GetComponent returns
                    // null and the call throws. This object stays hidden until the first callback
                    // shows it again. FinishQianZhiDongHua is passed as the end handler.
                    var self_trsf = this.transform;
                    gobjQianZhiDongHua.transform.localPosition = self_trsf.localPosition;
                    gobjQianZhiDongHua.transform.localEulerAngles = self_trsf.localEulerAngles;
                    gobjQianZhiDongHua.transform.localScale = self_trsf.localScale;
                    gobjQianZhiDongHua.SetLayerEx(gameObject.layer);
                    gameObject.SetActive(false);
                    gobjQianZhiDongHua.GetComponent<AbsCharacterQianZhiAnimator>().ShowCharacterQianZhiAnimator(() =>
                    {
                        gameObject.SetActive(true);
                    }, data, FinishQianZhiDongHua);
                }
            }, transform.parent);
        }
    }
    public void FinishQianZhiDongHua()
    {
        // Acts only while a temporary object exists, so calling it again does nothing.
        if (gobjQianZhiDongHua != null)
        {
            Destroy(gobjQianZhiDongHua);
            gobjQianZhiDongHua = null;
            this.gameObject.SetActive(true);
        }
    }
    /// <summary>
    /// Set by PlayQianZhiDongHua's load callback and cleared by FinishQianZhiDongHua.
    /// </summary>
    GameObject gobjQianZhiDongHua;
    #endregion
}
