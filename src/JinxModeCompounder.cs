/*
 * Swaps equipment meshes, materials, bone attachments, weapons and trail effects on character
 * models, and spawns the character model itself for UI, battle or result screens. One lazily
 * created instance keeps a cache of template prefabs keyed by path and records which path each
 * body part last used, so GetPrefab can destroy cached templates that no part still refers to.
 * ChangeTargetEquiptPart2 resolves an equipment id, loads its ModelBuffer through LoadModelData,
 * and ChangePartImp rebinds that mesh to the model's own bones and adjusts trouser and shoe
 * materials together. Non-mesh part indices go to ChangeWeapon, which makes overlapping weapon
 * loads wait through changeWeaponTask. ChangeCharacterAsync builds a whole character by awaiting
 * these calls one part after another.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using UnityEngine;
using UnityEngine.SceneManagement;
using DG.Tweening;
using DG;
using System.Linq;
using BrireRel;

/// <summary>
/// 换皮肤
/// </summary>
public class JinxModeCompounder : MonoBehaviour {
    private Mesh newMesh;
    private Material[] newMaterials;
    private Transform trans;
    private string partName;
    private bool isNeedFindBone;

    /// <summary>
    /// Filled once in ChangeCharacterAsync from a fixed chain of children under TSMGWorldJoint, and
    /// looked up again only while it is null.
    /// </summary>
    private GameObject helmet;
    /// <summary>只需要衣服就行，根骨骼直接用原有的变换</summary>
    public Transform source;
    /// <summary>根骨骼</summary>
    public Transform mainMod;
    private bool userSetUsingSiWa;
	/// <summary>FaXingrebuildBones</summary>
	private Transform[] hips;

	/// <summary>返回主页面的时候记录一下上一个角色id，判断是否角色变化</summary>
	private int lastCharacterId;

	/// <summary>结算界面播放的跟随玩家的角色</summary>
	private GameObject playingRole;

	/// <summary>
	/// The single instance returned by sharedModeCompounder; its host GameObject is kept in
	/// modeCompounderGameObj.
	/// </summary>
	private static JinxModeCompounder jinxModeCompounder;
	private static GameObject modeCompounderGameObj;

	/// <summary>加载皮肤路径</summary>
	private const string loadPath = "PrimitiveObjects/InGameCharacters/CharacterMod/";
	/// <summary>
	/// Points at the most recent weapon load. ChangeWeapon awaits it before inspecting the weapon
	/// node, so a call that starts while a load is still running waits for that load before
	/// deciding whether to destroy or reuse the attached weapon.
	/// </summary>
	private TaskCompletionSource<object> changeWeaponTask;
	/// <summary>
	/// Read only by ChangeSexyMode, which parses the characters after the first one; with "c00"
	/// that is "00", which parses to 0. It is not reassigned anywhere in this class.
	/// </summary>
	private string characterID = "c00";
    /// <summary>
    /// Template instances of equipment prefabs, kept disabled and keyed by prefab path. GetPrefab
    /// adds entries, and it removes and destroys an entry once no part in HaveEquipmentName maps to
    /// that path any more.
    /// </summary>
    private Dictionary<string, GameObject> NewallModelData = new Dictionary<string, GameObject>();
    /// <summary>
    /// 用来标示该部位当前装备的是那个那个预制体
    /// </summary>
    private Dictionary<PartIndexType, string> HaveEquipmentName = new Dictionary<PartIndexType, string>();

	/// <summary>
	/// One skeleton bone together with the objects CopyBoneData instantiated under it; the list is
	/// kept so that the next swap can destroy those objects before attaching new ones.
	/// </summary>
	public struct BoneData
	{
		public Transform BoneSelf;
		//组件
		public List<GameObject> attachGameObjects;
	}

	/// <summary>
	/// 即时换骨骼
	/// </summary>
	private Dictionary<string, BoneData> dic_tempBoneNode = new Dictionary<string, BoneData>();
	/// <summary>
	/// Latest MeshBoneDataKeeper per part, written by LoadModelData only when the loaded prefab's
	/// first child carries one. It is never cleared, so a later prefab without a keeper leaves the
	/// earlier keeper in place for CopyBoneData.
	/// </summary>
	private Dictionary<PartIndexType, MeshBoneDataKeeper> dic_MeshBoneData = new Dictionary<PartIndexType, MeshBoneDataKeeper>();

	/// <summary>
	/// This property and the service properties below fetch their service from the factory on every
	/// access instead of storing it.
	/// </summary>
	private ShanZhiManager equipmentService
	{
		get
		{
			return JinxServiceFactory.SharedJinxServiceFactory().GetShanZhiDataService();
		}
	}

	private ZuoLuoManager zuoLuoService
	{
		get
		{
			return JinxServiceFactory.SharedJinxServiceFactory().GetZuoLuoDataService();
		}
	}

	private GameStatisticsService gameStatisticsService
	{
		get
		{
			return JinxServiceFactory.SharedJinxServiceFactory().GetGameStatisticsService();
		}
	}
	private GAMEPLAYMODE curPlayMode
	{
		get
		{
			return gameStatisticsService.GetStartGameMode();
		}
	}
	/// <summary>
	/// Used by ChangeCharacterAsync to decide which event config, if any, supplies try-on
	/// equipment.
	/// </summary>
	private GameBattleMode CurBattleModel
	{
		get
		{
			return JinxServiceFactory.SharedJinxServiceFactory().GetGameStatisticsService().GetBattleModel();
		}
	}

	/// <summary>
	/// Creates a GameObject carrying this component on the first call. If that object is later
	/// destroyed, Unity's overloaded == makes the destroyed component compare equal to null, and
	/// the next call creates a new one.
	/// </summary>
	public static JinxModeCompounder sharedModeCompounder()	{
		if (jinxModeCompounder == null)		{
			modeCompounderGameObj = new GameObject("jinx Mode Compounder");
			jinxModeCompounder = modeCompounderGameObj.AddComponent<JinxModeCompounder>();
		}
		return jinxModeCompounder;
	}

	/// <summary>
	/// Must be called before this object can receive any of the five notifications it registers for
	/// here; it also initialises JinxSingleModel first.
	/// </summary>
	public void InitData()
	{
		JinxSingleModel.sharedInstance.InitData();
		NotificationCenter.DefaultCenter.AddObserver(this, JinXNotificationConstant.JINX_HOME_PLAYER_REFRESH);
		NotificationCenter.DefaultCenter.AddObserver(this, JinXNotificationConstant.JINX_HIDE_PLAYER_MODEL);
		NotificationCenter.DefaultCenter.AddObserver(this, JinXNotificationConstant.JINX_SHOW_PLAYER_MODEL);
		NotificationCenter.DefaultCenter.AddObserver(this, JinXNotificationConstant.JINX_FERVER_UI_HIDE);
		NotificationCenter.DefaultCenter.AddObserver(this, JinXNotificationConstant.JINX_FERVER_UI_SHOW);
	}

	/// <summary>
	/// 选择性化
	/// </summary>
	public async void ChangeSexyMode(Transform roleMod, bool isSexyMode, bool needChangeSave, bool isTryCloth = false)
	{
        // ChangePartImp renames slot child partIndex to the equipment id on every swap, so the
        // name of child 0 is the id of the top currently worn.
        var mna = roleMod.GetComponent<ModelNodeAttrs>();
        string equipmentId = mna.trsfRootSMR.GetChild(0).name;
        // The sexy-mode choice is saved only when asked; the value passed in is used for this swap
        // either way.
        if (needChangeSave) {
            JinxServiceFactory.SharedJinxServiceFactory().GetGameStatisticsService().SetUseSexyMode(isSexyMode);
        }
        //加载新衣服
        ModelBuffer modelBuffer = await LoadModelData(int.Parse(characterID.Substring(1)), equipmentId, roleMod, 0);

        // ChangePartImp is async void and cannot be awaited, so the Z correction check below can
        // run before any awaited material steps inside it have finished.
        ChangePartImp(PartIndexType.Top, mna, equipmentId, isTryCloth, modelBuffer, isSexyMode);
        CheckIsOpenMaterialsZCorrection(ZBPartType.YiFu, roleMod.gameObject);
    }

    /// <summary>
    /// Records prefabName as the part's current template and returns it from the cache, or loads
    /// it. For example, if Top maps to "A" and "B" is requested, the entry becomes "B"; when no
    /// other part still maps to "A", the cached "A" is removed and destroyed through the pool. A
    /// cache hit on "B" returns right away.
    /// </summary>
    private async Task<GameObject> GetPrefab(string prefabName, int partIndex) {
        PartIndexType partIndexType = (PartIndexType)partIndex;
        if (HaveEquipmentName.TryGetValue(partIndexType, out var lastName)) {
            if (lastName != prefabName) {
                HaveEquipmentName[partIndexType] = prefabName;
                if (!HaveEquipmentName.ContainsValue(lastName)) {
                    if (NewallModelData.Remove(lastName, out var model)) {
                        ObjectPool.DefaultObjectPool.DestroyObject(model);
                    }
                }
            }
        } else {
            HaveEquipmentName[partIndexType] = prefabName;
        }
        if (NewallModelData.TryGetValue(prefabName, out var prefab)) {
            return prefab;
        }
        // A failed load returns null from GetEquipPrefab, which triggers the fallback below.
        prefab = await GetEquipPrefab(prefabName);
        if (prefab == null) {
            // The format gives "e00". The fallback template is cached under that name, while
            // HaveEquipmentName keeps the name that was requested for this part.
            prefabName = $"e{0:D2}";
            if (NewallModelData.TryGetValue(prefabName, out prefab)) {
                return prefab;
            }
            prefab = await GetEquipPrefab(prefabName);
            NewallModelData.TryAdd(prefabName, prefab);
        } else {
            NewallModelData.TryAdd(prefabName, prefab);
        }
        return prefab;
    }

    /// <summary>
    /// Async void wrapper for warming the cache. It also records prefabName as the part's current
    /// template, which can free that part's previous cached template before any swap takes place.
    /// </summary>
    public async void PreloadChangeEquipPrefab(string prefabName, int partIndex, Action<GameObject> onComplete) {
        onComplete?.Invoke(await GetPrefab(prefabName, partIndex));
    }

    /// <summary>
    /// 根据部位编号更改角色装备
    /// 0-衣服；1-裤子；2-鞋子；3-法杖；4-法星；5-秃头发；6-武器（修改武器的接口是ChangeWeapon）
    /// </summary>
    /// <param name="partIndex">部位编号</param>
    /// <param name="_characterId">角色编号</param>
    /// <param name="equipmentId">装备编号</param>
    public Task<GameObject> ChangeTargetEquiptPart(GameObject roleMod, int _characterId, int partIndex, string equipmentId, bool _isfromPlayInfo = false, bool isTryCloth = false)
    {
        // Uses the saved sexy-mode setting from the statistics service.
        return ChangeTargetEquiptPart2(roleMod, _characterId, partIndex, equipmentId, _isfromPlayInfo, isTryCloth, gameStatisticsService.GetUseSexyMode());
    }

    /// <summary>
    /// Maps an IPartData to its part-type index and prefab id, and uses the saved sexy-mode
    /// setting.
    /// </summary>
    public Task<GameObject> ChangeTargetEquiptPart(GameObject roleMod, int _characterId, IPartData partData, bool _isfromPlayInfo = false, bool isTryCloth = false) => ChangeTargetEquiptPart(roleMod, _characterId, (int)partData.PartType, partData.RoleModelEquipPrefabId, _isfromPlayInfo, isTryCloth);

    /// <summary>
    /// Same mapping as above, with the sexy mode passed in by the caller.
    /// </summary>
    public Task<GameObject> ChangeTargetEquiptPart2(GameObject roleMod, int _characterId, IPartData partData, bool _isfromPlayInfo = false, bool isTryCloth = false, bool isSexyMode = false) => ChangeTargetEquiptPart2(roleMod, _characterId, (int)partData.PartType, partData.RoleModelEquipPrefabId, _isfromPlayInfo, isTryCloth, isSexyMode);

    /// <summary>
    /// Resolves the id, swaps a mesh part (indices 0 to 4) or the weapon, and returns the loaded
    /// template or the weapon object.
    /// </summary>
    public async Task<GameObject> ChangeTargetEquiptPart2(GameObject roleMod, int _characterId, int partIndex, string equipmentId, bool _isfromPlayInfo, bool isTryCloth, bool isSexyMode) {
        // The trial-expiry check is skipped for calls from play info and until guide step 0 has
        // occurred.
        if (!_isfromPlayInfo && JinxServiceFactory.SharedJinxServiceFactory().GetNewbieGuideService().IsGuideOccured(0)) {
            bool isTryCloth2 = gameStatisticsService.isEndTryClothTime(equipmentId);
            // equipmentId must be non-empty here, because Substring(0, 1) throws on an empty
            // string. "h"/"H" ids are looked up by equip path id, and expiry is checked again with
            // the part's UniqueId.
            if ((equipmentId.Substring(0, 1).Equals("h") || equipmentId.Substring(0, 1).Equals("H"))) {
                var part = equipmentService.GetPartDataByEquipPathId(equipmentId);
                isTryCloth2 = gameStatisticsService.isEndTryClothTime(part.UniqueId);
                // When FaLaoHuHang.JieFaLaoZi of the part's IsTry equals its UniqueId plus the
                // fixed suffix and the trial has ended, the part is written back through
                // SetYiFuBuJToYouYiKu, the part type is reset to its default for this character,
                // and the default part's prefab id replaces equipmentId.
                if (FaLaoHuHang.JieFaLaoZi(part.IsTry).Equals(part.UniqueId + "_7777") && isTryCloth2) {
                    equipmentService.SetYiFuBuJToYouYiKu(FaLaoHuHang.JiaFaLao(1111), part.UniqueId);
                    equipmentService.SetDefaultPartToMoRen(part.PartType, _characterId);
                    equipmentId = equipmentService.GetDefaultPartByPartType(part.PartType).RoleModelEquipPrefabId;
                }
            } else if ((equipmentId.Substring(0, 1).Equals("e") || equipmentId.Substring(0, 1).Equals("E"))) {
                // "e"/"E" ids are looked up by part id, and the expiry flag used for them comes
                // from checking the raw equipmentId.
                var part = equipmentService.GetPartDataByPartId(equipmentId);
                if (FaLaoHuHang.JieFaLaoZi(part.IsTry).Equals(part.UniqueId + "_7777") && isTryCloth2) {
                    equipmentService.SetYiFuBuJToYouYiKu(FaLaoHuHang.JiaFaLao(2222), part.UniqueId);
                    equipmentService.SetDefaultPartToMoRen(part.PartType, _characterId);
                    equipmentId = equipmentService.GetDefaultPartByPartType(part.PartType).RoleModelEquipPrefabId;
                }
            }
        }
        // Ids with no config are replaced by defaults. A "w"/"W" weapon id loses its prefix here,
        // so the weapon branch below can parse it as a number.
        equipmentId = CheckEquipisNullReturnDefa(equipmentId, partIndex);
        // Indices 0 to 4 are mesh parts. Any other index is treated as a weapon, and its id must
        // then be numeric.
        if (partIndex <= 4) {
            var modelNodeAttrs = roleMod.GetComponent<ModelNodeAttrs>();
            //加载新衣服
            var mb = await LoadModelData(_characterId, equipmentId, modelNodeAttrs.trsfRootSMR, partIndex);

            ChangePartImp((PartIndexType)partIndex, modelNodeAttrs, equipmentId, isTryCloth, mb, isSexyMode);

            if (partIndex == 4) {
                // For an id such as "h03_x", Split("_")[0] is "h03" and Substring(1) is "03". That
                // value is parsed and placed after "h00_" to name the face config that SetFaceShow
                // looks up.
                var faceBonName = string.Format("h00_{0}", IntTool.Parse(equipmentId.Split("_")[0].Substring(1)));

                //人物头发部分取回脸部骨骼并显示，然后再让其他装备也各自显示
                SetFaceShow(modelNodeAttrs.trsfRootSMR.gameObject, faceBonName);
            }
            // Casts the part index straight to ZBPartType, so for parts 0 to 4 the two enums are
            // expected to share numbers.
            CheckIsOpenMaterialsZCorrection((ZBPartType)partIndex, roleMod);
            return mb.gameObject;
        }
        // int.Parse throws if the id is not numeric. ChangeWeapon formats the number as "W" plus
        // three digits, so 12 becomes "W012".
        int weaponId = int.Parse(equipmentId);
        return (await ChangeWeapon(roleMod, weaponId, _isfromPlayInfo)).gameObject;
    }
    /// <summary>
    /// In order, this method rebuilds bone attachments, removes the part's old special objects,
    /// maps the template's bones onto the model by name, copies the template's special objects,
    /// assigns mesh, bones and materials to the slot, and then fixes materials shared between
    /// trousers and shoes. Because it is async void, exceptions after an await are not seen by its
    /// callers.
    /// </summary>
    private async void ChangePartImp(PartIndexType partIndexType, ModelNodeAttrs modelNodeAttrs, string _equipmentId, bool isTryCloth, ModelBuffer modelBuffer, bool isSexyMode)
    {
        var roleMod = modelNodeAttrs.trsfRootSMR;
        var partIndex = (int)partIndexType;
        // smr belongs to the cached template, so its bones are template transforms and have to be
        // matched by name to the model's own transforms.
        var smr = modelBuffer.GetMeshRenderer(partIndexType, isSexyMode);
        if (partIndex <= 4)
        {
            CopyBoneData(partIndexType, roleMod);

            // Holds every transform under roleMod, roleMod included. The field is shared and also
            // refreshed by LoadModelData.
            hips = roleMod.transform.GetComponentsInChildren<Transform>();
            var boneList = new List<Transform>();
            var characterSpecialBoneCache = roleMod.transform.GetComponent<CharacterSpecialBoneCache>();
            var characterSpecialBone = characterSpecialBoneCache.GetSpecialBoneCache(partIndexType);
            //移除该部位旧的特殊物件
            while (characterSpecialBone.Count > 0)
            {
                // Takes and destroys entries from the front until the list for this part is empty,
                // so only the copies added below remain registered.
                var oldSpecialGobj = characterSpecialBone[0].SpecialGobj;
                characterSpecialBone.RemoveAt(0);
                Destroy(oldSpecialGobj);
            }
            // For each template bone, the first model transform with the same name is used. Bone
            // weights refer to bones by position, so boneList matches smr.bones only when every
            // name exists under roleMod.
            foreach (var bone in smr.bones)
            {
                foreach (var hip in hips)
                {
                    if (hip.name == bone.name)
                    {
                        boneList.Add(hip);
                        break;
                    }
                }
            }
            // For each model transform, the special objects the buffer lists for that transform's
            // name and this part are instantiated under it with the template's local pose. Each
            // copy gets the template's name, so no "(Clone)" suffix is added, and is registered in
            // the cache so the next swap of this part removes it.
            foreach (var hip in hips) {
                var specialGobjs = modelBuffer.GetSpecialGobjs(hip.name, partIndexType);
                if (specialGobjs != null) {
                    for (int i = 0, n = specialGobjs.Count; i < n; i++) {
                        var specialGameObject = specialGobjs[i].SpecialGobj;
                        var copyObject = Instantiate(specialGameObject, hip);
                        copyObject.name = specialGameObject.name;
                        copyObject.transform.localPosition = specialGameObject.transform.localPosition;
                        copyObject.transform.localRotation = specialGameObject.transform.localRotation;
                        copyObject.transform.localScale = specialGameObject.transform.localScale;
                        hip.SynchronizeLayerEx();
                        characterSpecialBone.Add(new SpecialBone() { IndexType = specialGobjs[i].IndexType, SpecialGobj = copyObject, CanHideSpecialGobj = specialGobjs[i].CanHideSpecialGobj });
                    }
                }
            }

            // Child partIndex of trsfRootSMR is the slot for this part; a SkinnedMeshRenderer is
            // added if the slot has none.
            var childMocMod = roleMod.transform.GetChild(partIndex).gameObject;
            var childMocSmr = childMocMod.GetComponent<SkinnedMeshRenderer>();
            if (childMocSmr == null)
            {
                //没有则添加
                childMocSmr = childMocMod.gameObject.AddComponent<SkinnedMeshRenderer>();
            }
            
            //替换Mesh
            childMocSmr.sharedMesh = smr.sharedMesh;
            //替换骨骼
            childMocSmr.bones = boneList.ToArray();
            //替换材质
            childMocSmr.sharedMaterials = smr.sharedMaterials;
            // The root bone is taken from a fixed position in the hierarchy, child 1 of child 6.
            childMocSmr.rootBone = roleMod.transform.GetChild(6).GetChild(1);
            // This name is the equipment id that ChangeSexyMode and the trouser and shoe branches
            // below read back.
            roleMod.transform.GetChild(partIndex).name = _equipmentId;
            // OnChangePart and the special-object visibility both depend on this config lookup.
            var tempPart = equipmentService.GetPartDataByEquipPathId(_equipmentId);
            //调用中间层，通知特殊部件的更换
            modelNodeAttrs.OnChangePart(tempPart);
            // Special objects are shown unless the part can control them, in which case the
            // equipment service decides.
            var is_Need_To_ShowSpecial = true;
            //有特殊处理的部位需要判断是否展示特殊物件
            if (tempPart.CanControllSpecialBone) {
                is_Need_To_ShowSpecial = equipmentService.GetNeedShowSpecialBoneGobj(tempPart);
            }
            characterSpecialBoneCache.ShowSpecialBoneCache(partIndexType, is_Need_To_ShowSpecial);

            // When trousers change, the shoe slot's name gives the current shoe id. The shoe's
            // materials are rewritten only when that id starts with "e" or "E".
            if (tempPart.PartType == ZBPartType.KuZi) {
                ZBPartType tempPartType = ZBPartType.XieZi;
                string XieziPartId = roleMod.transform.GetChild((int)tempPartType).name;
                bool isE = XieziPartId.StartsWith("e") || XieziPartId.StartsWith("E");
                // For stocking trousers, YuCunSiWaShaderID gives a material index. If the
                // stockings are shown, that trouser material is copied into the shoe slots listed
                // by the shoe template's SiwaNeedChangeMaterial; otherwise both the trousers and
                // the shoes get the default material in their listed slots.
                if (tempPart.isSiWa) {
                    SkinnedMeshRenderer NeedchageTarget = smr;

                    YuCunSiWaShaderID data_YuCunID = NeedchageTarget.gameObject.GetComponent<YuCunSiWaShaderID>();
                    if (data_YuCunID != null) {
                        var needChageid = data_YuCunID.GetSiWaShaderIndex();
                        if (iSShowSiWa(tempPart)) {
                            // Read before HuanYuanSelfMateris runs. The slot already holds the
                            // template's materials from the assignment above, so this is the
                            // template's material at that index.
                            var NeedchageToMaterial = childMocSmr.sharedMaterials[needChageid];
                            HuanYuanSelfMateris(NeedchageTarget, childMocSmr);
                            if (isE) {
                                // Loads the shoe template through GetPrefab, which also refreshes
                                // the shoe part's entry in HaveEquipmentName. The method resumes
                                // after this await, so the shoe slot is read at that later point.
                                var YuSheSkinnedMeshRenderer = await GetEquipPartYuSheSkinnedMeshRenderer(XieziPartId, isSexyMode);
                                var NeedChangeTarget = roleMod.transform.GetChild((int)tempPartType).gameObject.GetComponent<SkinnedMeshRenderer>();
                                ChangeMateris(YuSheSkinnedMeshRenderer, NeedChangeTarget, NeedchageToMaterial);
                            }
                        } else {
                            ChangeMateris(NeedchageTarget, childMocSmr, ObjectHolder.Holder._defaltMaterial);
                            if (isE) {
                                var YuSheSkinnedMeshRenderer = await GetEquipPartYuSheSkinnedMeshRenderer(XieziPartId, isSexyMode);
                                var NeedChangeTarget = roleMod.transform.GetChild((int)tempPartType).gameObject.GetComponent<SkinnedMeshRenderer>();

                                ChangeMateris(YuSheSkinnedMeshRenderer, NeedChangeTarget, ObjectHolder.Holder._defaltMaterial);
                            }
                        }
                    }
                } else {
                    // Trousers without stockings get the template's own materials back (only when
                    // it carries SiwaNeedChangeMaterial), and the matching shoe slots get the
                    // default material.
                    SkinnedMeshRenderer NeedchageTarget = smr;
                    HuanYuanSelfMateris(NeedchageTarget, childMocSmr);
                    if (isE) {
                        var YuSheSkinnedMeshRenderer = await GetEquipPartYuSheSkinnedMeshRenderer(XieziPartId, isSexyMode);
                        var NeedChangeTarget = roleMod.transform.GetChild((int)tempPartType).gameObject.GetComponent<SkinnedMeshRenderer>();

                        ChangeMateris(YuSheSkinnedMeshRenderer, NeedChangeTarget, ObjectHolder.Holder._defaltMaterial);
                    }
                }
            } else if (tempPart.PartType == ZBPartType.XieZi) {
                // When shoes change, only "e"/"E" trousers matter. If they are stocking trousers
                // with stockings shown, the trouser slot's material at the stocking index goes
                // into the shoe's listed slots; otherwise those slots get the default. Other
                // trousers leave the shoe materials exactly as assigned above.
                ZBPartType tempPartType = ZBPartType.KuZi;
                var KuZiPartId = roleMod.transform.GetChild((int)tempPartType).name;
                if (KuZiPartId.StartsWith("e") || KuZiPartId.StartsWith("E")) {
                    var KuZiPartData = equipmentService.GetPartDataByEquipPathId(KuZiPartId);
                    if (KuZiPartData.isSiWa) {
                        if (iSShowSiWa(KuZiPartData)) {
                            // The stocking index is read from the trouser template, while the
                            // material itself is read below from the trouser slot on the model.
                            var so_YuCunSiWaShaderID = (await GetEquipPartYuSheSkinnedMeshRenderer(KuZiPartId, isSexyMode)).gameObject.GetComponent<YuCunSiWaShaderID>();
                            if (so_YuCunSiWaShaderID != null) {
                                SkinnedMeshRenderer NeedchageTarget = smr;
                                var NeedChangeMateris = roleMod.transform.GetChild((int)tempPartType).gameObject.GetComponent<SkinnedMeshRenderer>();

                                var needChageid = so_YuCunSiWaShaderID.GetSiWaShaderIndex();
                                var NeedchageToMaterial = NeedChangeMateris.sharedMaterials[needChageid];
                                ChangeMateris(NeedchageTarget, childMocSmr, NeedchageToMaterial);
                            }
                        } else {
                            SkinnedMeshRenderer NeedchageTarget = smr;
                            ChangeMateris(NeedchageTarget, childMocSmr, ObjectHolder.Holder._defaltMaterial);
                        }
                    } else {
                        SkinnedMeshRenderer NeedchageTarget = smr;
                        ChangeMateris(NeedchageTarget, childMocSmr, ObjectHolder.Holder._defaltMaterial);
                    }
                }
            }
        }
    }

    /// <summary>
    /// 更改开启某一装备的材质的Z偏移
    /// </summary>
    public void OpenMaterialsZCorrection(ZBPartType partIndexType, GameObject roleMod, float Correction = 0.0f, float Offset1 = 0.0f, float Offset2 = 0.0f) {
        // This method and the three Z correction methods after it do nothing when roleMod itself
        // has no CharacterMaterialsOutLineController; child objects are not searched.
        var chareMaterialsOutLineController = roleMod.GetComponent<CharacterMaterialsOutLineController>();
        if (chareMaterialsOutLineController != null) {
            chareMaterialsOutLineController.OpenMaterialsZCorrection(partIndexType, Correction, Offset1, Offset2);
        }
    }

    /// <summary>
    /// 关闭某一装备的材质的Z偏移
    /// </summary>
    public void ResetMaterialsZCorrection(ZBPartType partIndexType, GameObject roleMod) {
        var chareMaterialsOutLineController = roleMod.GetComponent<CharacterMaterialsOutLineController>();
        if (chareMaterialsOutLineController != null) {
            chareMaterialsOutLineController.ResetMaterialsZCorrection(partIndexType);
        }
    }

    /// <summary>
    /// 更改开启Outline影响范围内所有的材质的Z偏移
    /// </summary>
    public void OpenAllMaterialsZCorrection(GameObject roleMod, float Correction = 0.0f, float Offset1 = 0.0f, float Offset2 = 0.0f) {
        var chareMaterialsOutLineController = roleMod.GetComponent<CharacterMaterialsOutLineController>();
        if (chareMaterialsOutLineController != null) {
            chareMaterialsOutLineController.OpenAllMaterialsZCorrection(Correction, Offset1, Offset2);
        }
    }

    /// <summary>
    /// 关闭Outline影响范围内所有的材质的Z偏移
    /// </summary>
    public void ResetAllMaterialsZCorrection(GameObject roleMod) {
        var chareMaterialsOutLineController = roleMod.GetComponent<CharacterMaterialsOutLineController>();
        if (chareMaterialsOutLineController != null) {
            chareMaterialsOutLineController.ResetAllMaterialsZCorrection();
        }
    }

    /// <summary>
    /// 仅检查某部分是否开启Z偏移
    /// </summary>
    private void CheckIsOpenMaterialsZCorrection(ZBPartType partIndexType, GameObject roleMod) {
        // Called after each part swap so the controller can decide Z correction for that part.
        var chareMaterialsOutLineController = roleMod.GetComponent<CharacterMaterialsOutLineController>();
        if (chareMaterialsOutLineController != null) {
            chareMaterialsOutLineController.CheckIsOpenMaterialsZCorrection(partIndexType);
        }
    }

    /// <summary>
    /// Uses the keeper recorded for this part by LoadModelData. Each entry of the same part type
    /// instantiates its attach object under the named bone. A bone name seen before has its earlier
    /// attached objects destroyed and replaced; a new name gets its bone looked up and a new
    /// record.
    /// </summary>
    private void CopyBoneData(PartIndexType partIndexType, Transform roleMod)
    {
        MeshBoneDataKeeper meshBoneDataKeeper = null;
        if (dic_MeshBoneData.TryGetValue(partIndexType, out meshBoneDataKeeper))
        {
            var boneDataList = meshBoneDataKeeper.list_BoneData;
            var boneCount = boneDataList.Count;
            for (int i = 0; i < boneCount; i++)
            {
                if (partIndexType == boneDataList[i].partIndexType)
                {
                    //创建节点 ‘移除’ 贴骨
                    BoneData tempBoneNode;
                    string boneName = boneDataList[i].BoneName;
                    GameObject ChardAttachObj;

                    if (dic_tempBoneNode.ContainsKey(boneName))//判断新贴骨路径是否和旧的一样
                    {
                        // BoneData is a struct, so this is a copy. attachGameObjects is a
                        // reference to the same list, though, so Clear and Add change the list
                        // stored in the dictionary.
                        tempBoneNode = dic_tempBoneNode[boneName];
                        // The new object is created before the old ones are destroyed. Destroy
                        // takes effect at the end of the frame, so for the rest of this frame both
                        // exist under the bone.
                        ChardAttachObj = Instantiate(boneDataList[i].BoneAttachObject, tempBoneNode.BoneSelf, false);

                        foreach (var item in tempBoneNode.attachGameObjects)
                        {
                            Destroy(item);
                        }
                        tempBoneNode.attachGameObjects.Clear();
                        tempBoneNode.attachGameObjects.Add(ChardAttachObj);
                    }
                    else
                    {
                        tempBoneNode = new BoneData();
                        tempBoneNode.BoneSelf = roleMod.Find<Transform>(boneName);
                        ChardAttachObj = Instantiate(boneDataList[i].BoneAttachObject, tempBoneNode.BoneSelf, false);
                        var attachComponents = new List<GameObject>();
                        attachComponents.Add(ChardAttachObj);
                        tempBoneNode.attachGameObjects = attachComponents;
                        dic_tempBoneNode.Add(boneName, tempBoneNode);
                    }
                }
            }
        }
    }

	/// <summary>
	/// 设置头部显示
	/// </summary>
	private void SetFaceShow(GameObject _mode, string _equipmentId)
	{
		// Child 5 of the model stays hidden unless a face config exists for this id and its
		// ShowfaceMode is true.
		bool faceMode = false;
		var data = equipmentService.GetFXPartDataByFXId(_equipmentId);
		if (data != null) {
			faceMode = data.ShowfaceMode;
		}
		_mode.transform.GetChild(5).gameObject.SetActive(faceMode);
	}

    /// <summary>
    /// Resolves the id to a prefab path and gets the template through GetPrefab, which records the
    /// part's usage. It then stores the first child's MeshBoneDataKeeper, refreshes hips and
    /// returns the root's ModelBuffer. Config data must exist for equipmentId, which is why
    /// ChangeTargetEquiptPart2 runs CheckEquipisNullReturnDefa before calling it.
    /// </summary>
    private async Task<ModelBuffer> LoadModelData(int characterId, string equipmentId, Transform roleMod, int partIndex)
    {
        string bundlePath = equipmentService.GetPartDataByEquipPathId(equipmentId).RoleModelEquipPrefabPath;
        GameObject tempPrefab = await GetPrefab(bundlePath, partIndex);
        MeshBoneDataKeeper meshBoneDataKeeper = tempPrefab.transform.GetChild(0).GetComponent<MeshBoneDataKeeper>();
        if (meshBoneDataKeeper != null)
        {
            dic_MeshBoneData[(PartIndexType)partIndex] = meshBoneDataKeeper;
        }
        hips = roleMod.transform.GetComponentsInChildren<Transform>();
        return tempPrefab.GetComponent<ModelBuffer>();
    }

	/// <summary>
	/// 初始化一个装备
	/// </summary>
	private async Task<GameObject> GetEquipPrefab(string prefabName)
	{
		// Returns null when the asset cannot be loaded, and GetPrefab then uses its fallback.
		var equipAsset = await SingleTon<ObjectPoolAssetManager>.ShareSingleTon.IniteZiYuanLuJin(prefabName);
		if (equipAsset == null)
		{
			return null;
		}
		// The copy is renamed to its path and disabled through the pool. It serves only as a
		// template, whose mesh, materials and special objects are copied onto models.
		var equipPrefab = Instantiate(equipAsset);
		equipPrefab.name = prefabName;
      ObjectPool.DefaultObjectPool.DisableGameObject(equipPrefab);
      return equipPrefab;
  }

  /// <summary>
  /// Replaces ids that have no config. "h" ids fall back to the default FaXing part. An "e" id
  /// takes its part type from its last character, so an id ending in "2" gives ZBPartType 2. "w015"
  /// becomes "15" when weapon 15 has config, or MoRenZuoLuoId when it does not. Ids with any other
  /// first character are returned unchanged.
  /// </summary>
  private string CheckEquipisNullReturnDefa(string equipmentId, int partIndex = 0)
  {
      if (equipmentId.Substring(0, 1).Equals("h") || equipmentId.Substring(0, 1).Equals("H"))
      {
          if (equipmentService.GetPartDataByEquipPathId(equipmentId) == null)
          {
              equipmentId = equipmentService.GetMoRenEquipmentPart(ZBPartType.FaXing).RoleModelEquipPrefabId;
          }
      }
      else if (equipmentId.Substring(0, 1).Equals("e") || equipmentId.Substring(0, 1).Equals("E"))
      {
          if (equipmentService.GetPartDataByPartId(equipmentId) == null)
          {
              var partType = EnumGetter<ZBPartType>.GetEnum(IntTool.Parse(equipmentId.Substring(equipmentId.Length - 1)));
              equipmentId = equipmentService.GetMoRenEquipmentPart(partType).RoleModelEquipPrefabId;
          }
      }
      else if (equipmentId.Substring(0, 1).Equals("w") || equipmentId.Substring(0, 1).Equals("W"))
      {
          int tempInt = int.Parse(equipmentId.Substring(1));
          if (zuoLuoService.GetZuoLuoData(tempInt) == null)
          {
              equipmentId = ZuoLuoManager.MoRenZuoLuoId;
          }
          else
          {
              equipmentId = tempInt.ToString();
          }
      }
      return equipmentId;
  }

	private int PlayerClip => 22;

	/// <summary>
	/// 替换武器
	/// </summary>
	/// <param name="roleMod">角色模型</param>
	/// <param name="equipmentId">装备ID 卷</param>
	private async Task<Transform> ChangeWeapon(GameObject roleMod, int equipmentId, bool _isfromPlayInfo)
	{
			// The weapon goes under trsfRootWeapon, and the trail effect is placed under
			// trsfRootTuowei in Change.
			var mna = roleMod.GetComponent<ModelNodeAttrs>();
			//当前武器节点
			var trans = mna.trsfRootWeapon;
			//查找当前在武器节点下面的武器
			var partName = "W" + equipmentId.ToString("D3");
			//这边请求过特效之后，若玩家装备的卷轴数据没有更新那么玩家装备的特效不刷新
			if (changeWeaponTask != null)
			{
				await changeWeaponTask.Task;
			}
			Transform trsfWeapon = null;
			if (trans.childCount > 0)
			{
				trsfWeapon = trans.GetChild(0);
			}
			// A weapon with a different name is destroyed and all children are detached. Destroy
			// is deferred to the end of the frame, but DetachChildren empties the node at once. A
			// weapon with the same name is kept, and only Change runs again.
			if (trsfWeapon != null && trsfWeapon.name != partName)
			{
				//切换状态以及肌理
				trsfWeapon.GetComponent<WeaponUiObjShow>()?.ResetStateToUi();
				GameObject.Destroy(trsfWeapon.gameObject);
				//移除所有
				trans.DetachChildren();
				trsfWeapon = null;
			}

			if (trsfWeapon == null)
			{
				// The task is published before the first await, so overlapping calls wait on it.
				// It is completed in finally, so those waiters resume even if loading throws.
				var weaponTask = new TaskCompletionSource<object>();
				changeWeaponTask = weaponTask;
				try
				{
				//加载新武器
				var testSkin = await ObjectPool.DefaultObjectPool.GetWeaponFromPool("Weapon/" + partName, false);
				if (testSkin == null)
				{
					// If the named weapon cannot be loaded, "Weapon/W000" is tried instead; the
					// object is still renamed to partName.
					testSkin = await ObjectPool.DefaultObjectPool.GetWeaponFromPool("Weapon/W000", false);
				}
				if (testSkin != null)
				{
					trsfWeapon = testSkin.transform;
					trsfWeapon.parent = trans;
					trsfWeapon.localPosition = Vector3.zero;
					trsfWeapon.localEulerAngles = Vector3.zero;
					trsfWeapon.localScale = Vector3.one;
					testSkin.name = partName;
					//切换状态以及肌理
					testSkin.GetComponent<WeaponUiObjShow>()?.ChangeToRoleState();

					await Change();
				}
				}
				finally
				{
					weaponTask.SetResult(null);
				}
			}
			else
			{
				await Change();
			}
			return trsfWeapon;

			// A local function that captures trsfWeapon, so it sees the newly attached weapon. It
			// sets the weapon's layer and picks the trail config before spawning the trail.
			async Task Change()
			{
				ZuoLuoDaoGuangConfig curDaoguangConfigData = null;
				//刀光
				if (trsfWeapon != null)
				{
					NGUITools.SetLayer(trsfWeapon.gameObject, roleMod.layer);
				}
				var currentDaoguangId = JinxServiceFactory.SharedJinxServiceFactory().GetZuoLuoDataService().GetCurEquipDaoGuang();
				var userModel = JinxServiceFactory.SharedJinxServiceFactory().GetJinxUserInfoService().GetJinxUserId();
				// With a stored trail id and a valid user id, the id is passed through
				// FaLaoHuHang.JieFaLaoZi and the user id is removed from it. Otherwise the
				// weapon's own DaoGuangConfig is used.
				if (!string.IsNullOrEmpty(currentDaoguangId) && !string.IsNullOrEmpty(userModel) && !userModel.Equals("-1"))
				{
					currentDaoguangId = FaLaoHuHang.JieFaLaoZi(currentDaoguangId).Replace(userModel, "");
					curDaoguangConfigData = JinxServiceFactory.SharedJinxServiceFactory().GetZuoLuoDataService().GetDaoGuangConfig(currentDaoguangId);
				}
				else
				{
					curDaoguangConfigData = JinxServiceFactory.SharedJinxServiceFactory().GetZuoLuoDataService().GetZuoLuoData(equipmentId).DaoGuangConfig;
				}
				await IniteTuowei(mna.trsfRootTuowei, curDaoguangConfigData.TuoWeiPrefab, _isfromPlayInfo);
			}
	}

		/// <summary>
		/// 拖尾
		/// </summary>
		/// <param name="Weapon">武器节点</param>
		/// <param name="tuoWeiParticleName">武器拖尾的名字</param>
      public static async Task IniteTuowei(Transform Weapon, string tuoWeiParticleName, bool isFromPlayInfo, bool isFever = false)
      {

          // For trail name "A", the default path is "particles/DaoGuangPaPa/A/tuowei-A_HOME". In
          // scene "SC_Game", when not called from play info, it is the special event path or the
          // same path without "_HOME". isFever overrides both.
          string tuoweiPath = string.Concat("particles/DaoGuangPaPa/", tuoWeiParticleName, "/tuowei-", tuoWeiParticleName, "_HOME");

          if (SceneManager.GetActiveScene().name == "SC_Game" && !isFromPlayInfo)
          {
              if (GameGate.sharedInstance.isSpecialEventTime())
              {
                  tuoweiPath = "particles/DaoGuangPaPa/YR/tuowei-YR";
              }
              else
              {
                  tuoweiPath = string.Concat("particles/DaoGuangPaPa/", tuoWeiParticleName, "/tuowei-", tuoWeiParticleName);
              }
          }

          if (isFever)
          {
              tuoweiPath = "particles/DaoGuangPaPa/fever/tuowei-fever";
          }

          // The new effect is fetched before the old children are returned to the pool, and it is
          // parented only after that loop, so it is never among the objects returned.
          var go = await ObjectPool.DefaultObjectPool.GetObjectFromPool(tuoweiPath, null, null, true, false);
          for (int i = 0; i < Weapon.childCount; i++)
          {
              ObjectPool.DefaultObjectPool.returnObjectToPool(Weapon.GetChild(i).gameObject);
          }
          if (go != null)
          {
              go.transform.parent = Weapon;
              go.transform.localPosition = Vector3.zero;
              go.transform.localScale = Vector3.one;
              go.transform.localEulerAngles = Vector3.zero;
          }
      }

      /// <summary>
      /// 换人
      /// </summary>
      //帆船奖励界面时候切换 人物模型和宠物问题
      public async void VwInResultPage(Transform trsf, int id, Vector3 locPos, Vector3 locScale)
	{
		// The previous role goes back to the pool, and ChangeCharacterAsync then builds the Result
		// variant under trsf. It is placed at the given local position and scale and turned 180
		// degrees on Y, with its trail and shadow hidden.
		if (playingRole != null)
		{
			ObjectPool.DefaultObjectPool.returnObjectToPool(playingRole);
		}
		await ChangeCharacterAsync(id, trsf, CharacterFrom.Result);
		playingRole.transform.parent = trsf;
		playingRole.transform.localPosition = locPos;
		playingRole.transform.localEulerAngles = new Vector3(0, -180, 0);
		playingRole.transform.localScale = locScale;
		var mna = playingRole.transform.GetComponent<ModelNodeAttrs>();
		//头顶冲刃怪物pet用 因此需要对应隐藏
		mna.trsfRootTuowei.gameObject.SetActive(false);
		mna.trsfRootShadow.gameObject.SetActive(false);
	}

	/// <summary>
	/// Selects which prefab variant ChangeCharacterAsync loads; the number follows the prefab base
	/// name.
	/// </summary>
	public enum CharacterFrom
	{
		UI=1,//UI上面播放，只播放
		Battle=2,//在局内运用，带逻辑
		Result=3,//帆船奖励界面时候切换 人物模型和宠物问题
	}

    /// <summary>
    /// 换角色(从ui页面点击列表进来的需要校验格挡)
    /// </summary>
    public async void ChangeCharacter(int chanaracterId, Transform node, CharacterFrom from = CharacterFrom.UI) {
        // Async void wrapper, so callers cannot await the rebuild or see its exceptions.
        await ChangeCharacterAsync(chanaracterId, node, from);
    }

    /// <summary>
    /// Clears the node, loads the prefab variant, puts equipment on with each part awaited in turn
    /// so that cache and bone state are not changed by two swaps at once, then caches the helmet
    /// and applies the skin. For id 3 from UI the prefab is "CharacterFramework3_UI", and the
    /// instance is renamed "CharacterFramework3".
    /// </summary>
    private async Task ChangeCharacterAsync(int chanaracterId, Transform node, CharacterFrom from) {
        ShowPlayer();
        if (node.childCount > 0)
        {
            // Destroy is deferred, but DetachChildren empties the node at once, so the new role
            // becomes its only child.
            Destroy(node.GetChild(0).gameObject);
            node.DetachChildren();
        }
        // 返回主页面的时候记录一下上一个角色id，判断是否角色变化
        lastCharacterId = chanaracterId;
        var prefixStr = "";
        switch (from)
        {
            case CharacterFrom.UI:
                prefixStr = "CharacterFramework" + chanaracterId + "_UI";
                break;
            case CharacterFrom.Battle:
                prefixStr = "CharacterFramework" + chanaracterId;
                break;
            case CharacterFrom.Result:
                prefixStr = "CharacterFramework" + chanaracterId + "_Result";
                break;
            default:
                prefixStr = "CharacterFramework" + chanaracterId + "_UI";
                break;
        }
        playingRole = await ObjectPool.DefaultObjectPool.GetObjectFromPool(prefixStr, null, null, true, false);
        playingRole.transform.parent = node;
        playingRole.transform.localPosition = Vector3.zero;
        playingRole.transform.localEulerAngles = Vector3.zero;
        playingRole.transform.localScale = Vector3.one;
        playingRole.name = "CharacterFramework" + chanaracterId.ToString();
        if (Player.sharedPlayer() != null)
        {
            //换了人太容易报空了。。。
            Player.sharedPlayer().animationPlayer = playingRole.transform.GetChild(0).GetComponent<SwitchLaneAnimationPlayerNew>();
        }

        IHuoDongInGameConfig curHuoDongConfig = null;
        if (Player.sharedPlayer() != null)
        {
            switch (CurBattleModel)
            {
                case GameBattleMode.BaZi: curHuoDongConfig = Player.sharedPlayer().ingamedatamanager.mDaBaInGameConfig; break;
                case GameBattleMode.WenHaoXiangZi: curHuoDongConfig = Player.sharedPlayer().ingamedatamanager.mWenHaoXiangZiInGameConfig; break;
                case GameBattleMode.BuLang: curHuoDongConfig = Player.sharedPlayer().ingamedatamanager.mBuLangInGameConfig; break;
                case GameBattleMode.GoodBadBuLang: curHuoDongConfig = Player.sharedPlayer().ingamedatamanager.mGoodBadBuLangInGameConfig; break;
                case GameBattleMode.WuSuoPu: curHuoDongConfig = Player.sharedPlayer().ingamedatamanager.mWuSuoPuInGameConfig; break;
            }
        }

        // Event try-on applies parts 0 to 3, the hair as part 4 and the weapon as index 6, all
        // from the event config, and then marks the try-on as done for today. curHuoDongConfig is
        // set only when a Player exists, so sharedPlayer() is non-null below.
        if (curHuoDongConfig != null && JinxServiceFactory.SharedJinxServiceFactory().GetGameStatisticsService().CurHuoDongBattleIsOnTry()) {
            await ChangeTargetEquiptPart(playingRole, chanaracterId, 0, curHuoDongConfig.GetTryEquip0());
            
            await ChangeTargetEquiptPart(playingRole, chanaracterId, 1, curHuoDongConfig.GetTryEquip1());
            
            await ChangeTargetEquiptPart(playingRole, chanaracterId, 2, curHuoDongConfig.GetTryEquip2());
            
            await ChangeTargetEquiptPart(playingRole, chanaracterId, 3, curHuoDongConfig.GetTryEquip3());
            
            await ChangeTargetEquiptPart(playingRole, chanaracterId, 4, curHuoDongConfig.GetTryHair());
            
            await ChangeTargetEquiptPart(playingRole, chanaracterId, 6, curHuoDongConfig.GetTryWeapon().ToString());
            curHuoDongConfig.SetIsTryClothToday();

            if (Player.sharedPlayer().isInResult)
            {
                JinxServiceFactory.SharedJinxServiceFactory().GetGameStatisticsService().SetCurHuoDongBattleIsOnTry(false);
            }
        }
        else if (Player.sharedPlayer() != null && JinxServiceFactory.SharedJinxServiceFactory().GetShiChuanDataService().GetCurISTryingCloth())
        {
            bool isHaveHat = false;
            var curTryingClothID = JinxServiceFactory.SharedJinxServiceFactory().GetShiChuanDataService().GetCurTringClothID();
            // The first character of the trying-cloth id is dropped and the rest is parsed, so
            // "s12" gives set 12.
            ShanZhiData tempShicChuanData = equipmentService.GetShanZhiData(int.Parse(curTryingClothID.Substring(1)));
            for (int i = 0; i < tempShicChuanData.PartDataList.Count; i++)
            {
                if (tempShicChuanData.PartDataList[i].PartType == ZBPartType.FaXing)
                {
                    isHaveHat = true;
                }
                await ChangeTargetEquiptPart(playingRole, chanaracterId, tempShicChuanData.PartDataList[i]);
            }

            // When the trying set has no FaXing part, the trying hair id is put on separately.
            if (!isHaveHat)
            {
                var hatID = JinxServiceFactory.SharedJinxServiceFactory().GetShiChuanDataService().GetCurTringHairID();
                IPartData HatPart = equipmentService.GetPartDataByPartId(hatID);
                await ChangeTargetEquiptPart(playingRole, chanaracterId, HatPart);
            }

            tempShicChuanData = null;
        }
        else
        {
            // Default equipment is applied in the dictionary's enumeration order, followed by the
            // default weapon's numeric id.
            Dictionary<ZBPartType, IPartData> dic_Part = equipmentService.GetDefaultEquipmentParts();
            var tempList = dic_Part.Select(x => x.Value).ToList();
            for (int i = 0; i < tempList.Count; i++)
            {
                var item = tempList[i];
                await ChangeTargetEquiptPart(playingRole, chanaracterId, item);
            }
            // 换装配置

            await ChangeTargetEquiptPart(playingRole, chanaracterId, 6, zuoLuoService.GetDefaultZuoLuo().UniqueIdInt.ToString());

            //不试衣的时候控制坐落是否显示
            if (UiPlayer.sharedPlayer() != null)
            {
                ModelNodeAttrs modelNodeAttrs = playingRole.GetComponent<ModelNodeAttrs>();
                // Weapon, blade light and trail are shown or hidden by the callback from
                // CheckNeedPlayShanZhiAnimator; this happens only when a UiPlayer exists.
                modelNodeAttrs.CheckNeedPlayShanZhiAnimator((canShowWeapon) =>
                {
                    modelNodeAttrs.trsfRootWeapon.SetActiveEx(canShowWeapon);
                    modelNodeAttrs.trsfRootDaoGuang.SetActiveEx(canShowWeapon);
                    modelNodeAttrs.trsfRootTuowei.SetActiveEx(canShowWeapon);
                }, true, tempList);
            }
            tempList = null;
        }

        if (helmet == null)
        {
            helmet = playingRole.GetComponent<ModelNodeAttrs>().TSMGWorldJoint.GetChild(1).GetChild(2).GetChild(0).GetChild(0).GetChild(0).GetChild(0).GetChild(0).GetChild(0).gameObject;
        }

        var mod = JinxServiceFactory.SharedJinxServiceFactory().GetJinxRoleService().GetCharacterDefaultLuFei("");
        // When guide step 0 has not occurred and JinxServiceFactory.isOldGuide is set, the skin
        // data "k000" is used instead of the character's default.
        if (!JinxServiceFactory.SharedJinxServiceFactory().GetNewbieGuideService().IsGuideOccured(0) && JinxServiceFactory.isOldGuide)//将旧玩家的需求变化后，开始属性全部变成七皇后
        {
            mod = JinxServiceFactory.SharedJinxServiceFactory().GetJinxRoleService().GetLuFeiData("k000");
        }

        ModelNodeAttrs.changeCharacterSkin(playingRole, mod, null, null, null, null);
    }

	private void HidePlayerModel()
	{
        // Without a Player, the UiPlayer is hidden. Otherwise child 3 of the Player is disabled,
        // the same child that holds the character node RefreshHomePlayer uses.
        if (Player.sharedPlayer() == null)
		{
			UiPlayer.sharedPlayer().ShowPlayer(false);
			return;
		}
		Player.sharedPlayer().transform.GetChild(3).gameObject.SetActive(false);
	}

	private void ShowPlayer()
	{
		// Mirrors HidePlayerModel. It also ends the current role's pre-animation and posts the
		// idle notification before a new configuration is applied.
		if (Player.sharedPlayer() == null)
		{
			UiPlayer.sharedPlayer().ShowPlayer(true);
		}
		else
		{
			Player.sharedPlayer().transform.GetChild(3).gameObject.SetActive(true);
		}
		//换配置之前停止其他动画播放
		if (playingRole != null)
		{
			playingRole.GetComponent<ModelNodeAttrs>().FinishQianZhiDongHua();
		}
		NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.INGAME_ON_IDLE);
	}

	/// <summary>
	/// 切换角色带装备
	/// </summary>
	private async void RefreshHomePlayer()
	{
		ShowPlayer();
		// A changed character id triggers a full rebuild, which is not awaited. The same id only
		// has its equipment, weapon and skin applied again.
		var currentCharacterId = JinxServiceFactory.SharedJinxServiceFactory().GetJinxPlayerService().GetDefaultCharacterID();
		// 跟角色id映射
		if (lastCharacterId != currentCharacterId)
		{
			ChangeCharacter(currentCharacterId, (Player.sharedPlayer() != null ? Player.sharedPlayer().transform : UiPlayer.sharedPlayer().transform).GetChild(3).GetChild(0));
			lastCharacterId = currentCharacterId;
		}
		else
		{	
			Dictionary<ZBPartType, IPartData> dic_Part = equipmentService.GetDefaultEquipmentParts();
			var tempList = dic_Part.Select(x => x.Value).ToList();
			// The model re-equipped here is the first child of the character node under UiPlayer's
			// child 3.
			var mod = UiPlayer.sharedPlayer().transform.GetChild(3).GetChild(0).GetChild(0).gameObject;

			for (int i = 0; i < tempList.Count; i++)
			{
				var item = tempList[i];
				await ChangeTargetEquiptPart(mod, currentCharacterId, item);
			}
			// 换装配置

			await ChangeTargetEquiptPart(mod, currentCharacterId, 6, zuoLuoService.GetDefaultZuoLuo().UniqueIdInt.ToString());
			ModelNodeAttrs modelNodeAttrs = mod.GetComponent<ModelNodeAttrs>();
			modelNodeAttrs.CheckNeedPlayShanZhiAnimator((canShowWeapon) =>
			{
				modelNodeAttrs.trsfRootWeapon.SetActiveEx(canShowWeapon);
				modelNodeAttrs.trsfRootDaoGuang.SetActiveEx(canShowWeapon);
				modelNodeAttrs.trsfRootTuowei.SetActiveEx(canShowWeapon);
			}, true, tempList);

			ModelNodeAttrs.changeCharacterSkin(mod, JinxServiceFactory.SharedJinxServiceFactory().GetJinxRoleService().GetCharacterDefaultLuFei(""), null, null, null, null);
			tempList = null;
		}
	}

	private void JinxFerverUiHide()
    {
		// This method and the three trail methods after it act on playingRole, so a character must
		// have been built before they are called.
		playingRole.transform.GetComponent<ModelNodeAttrs>().JinxShowFerverTuoWei(false);
    }

	private void JinxFerverUiShow()
	{
		playingRole.transform.GetComponent<ModelNodeAttrs>().JinxShowFerverTuoWei(true);
	}

	public void JinxHideTuoWeiInGame()
    {
		playingRole.transform.GetComponent<ModelNodeAttrs>().JinxShowOrHideTuoWei(false);
		
	}
	public void JinxShowTuoWeiInGame()
    {
		playingRole.transform.GetComponent<ModelNodeAttrs>().JinxShowOrHideTuoWei(true);
	}

		private async Task<ModelBuffer> RealGetEquipPartYuSheInfo(IPartData Temppart)
        {
            var bundlePath = Temppart.RoleModelEquipPrefabPath;

            #region Iced
            // The plus prefab path is used when the part has a plus path other than "0" and the
            // plus value, with the user id removed, parses to 7777.
            if (Temppart.RoleModelEquipPlusPrefabPath != "0")
            {
                string PartPlus = equipmentService.GetShanZhiNeedShowPlus(Temppart);
                if (!string.IsNullOrEmpty(PartPlus))
                {
                    //分图主玩里面，再看看是不是那个称号的p处理
                    var userModel = JinxServiceFactory.SharedJinxServiceFactory().GetJinxUserInfoService().GetJinxUserId();
                    if (!string.IsNullOrEmpty(userModel) && !userModel.Equals("-1"))
                    {
                        PartPlus = QiaoGeNiuBi.LianHuaQingWenstr(PartPlus).Replace(userModel, "");
                        if (IntTool.Parse(PartPlus) == 7777)
                        {
                            bundlePath = Temppart.RoleModelEquipPlusPrefabPath;
                        }
                    }
                }
            }
            #endregion
            // Goes through GetPrefab with the part's type, so reading another part's template also
            // records it as that part's current template.
            return  (await GetPrefab(bundlePath, (int)Temppart.PartType)).GetComponent<ModelBuffer>();
        }

        //这里为了将移植进来的代码还是原样写法但保证代码修改量少，新创了这个返回值，应该是原意skinsmr屁股上和skinsm一样的信息就行
        private async Task<SkinnedMeshRenderer> GetEquipPartYuSheSkinnedMeshRenderer(string EquipPartID, bool isSexyMode)
        {
            var tempPart = equipmentService.GetPartDataByEquipPathId(EquipPartID);
            
            return  (await RealGetEquipPartYuSheInfo(tempPart)).GetMeshRenderer((PartIndexType)tempPart.PartType, isSexyMode);
        }

        //让材质变默认脸,相同序号的用dufal材质，不同序号的取对应的材质球
        private void ChangeToDefalMateris(int NeedChangeMaterialIndex, SkinnedMeshRenderer NeedChangeTarget)
        {
            // Builds a new array instead of editing one entry. With three materials and index 1,
            // the result is [m0, default, m2]; an index outside the range leaves every material as
            // it was.
            List<Material> NeedChangeToMateris = new List<Material>();
            for (int i = 0; i < NeedChangeTarget.sharedMaterials.Length; i++)
            {
                Material TempChageMaterial;
                if (i == NeedChangeMaterialIndex)
                {
                    TempChageMaterial = ObjectHolder.Holder._defaltMaterial;
                }
                else
                {
                    TempChageMaterial = NeedChangeTarget.sharedMaterials[i];
                }
                NeedChangeToMateris.Add(TempChageMaterial);
            }
            NeedChangeTarget.sharedMaterials = NeedChangeToMateris.ToArray();
        }

        private void ChangeMateris(SkinnedMeshRenderer TargetYuShe, SkinnedMeshRenderer NeedChangeTarget, Material chageToMaterial)
        {
            // The result is built from TargetYuShe's materials, not from the target's current
            // ones. With three materials and _needChangeIndex [1], the target gets [t0,
            // chageToMaterial, t2]. Without SiwaNeedChangeMaterial the target is left untouched.
            var tempMateris = TargetYuShe.sharedMaterials;
            SiwaNeedChangeMaterial so_SiwaNeedChageMaterial = TargetYuShe.gameObject.GetComponent<SiwaNeedChangeMaterial>();
            if (so_SiwaNeedChageMaterial == null)
            {
                return;
            }
            List<int> Needchageindex = so_SiwaNeedChageMaterial._needChangeIndex;
            List<Material> NewTempMaterList = new List<Material>();
            for (int i = 0; i < tempMateris.Length; i++)
            {
                Material NewTempMater;
                if (Needchageindex.Contains(i))
                {
                    NewTempMater = chageToMaterial;
                }
                else
                {
                    NewTempMater = tempMateris[i];
                }
                NewTempMaterList.Add(NewTempMater);
            }

            NeedChangeTarget.sharedMaterials = NewTempMaterList.ToArray();
        }
       

        /// <summary>
        /// 还原源材质
        /// </summary>
        /// <param name="TargetYuShe"></param>
        /// <param name="NeedChangeTarget"></param>
        private void HuanYuanSelfMateris(SkinnedMeshRenderer TargetYuShe, SkinnedMeshRenderer NeedChangeTarget)
        {
            // Copies the template's material array onto the target, but only when the template
            // carries SiwaNeedChangeMaterial.
            var tempMateris = TargetYuShe.sharedMaterials;
            SiwaNeedChangeMaterial so_SiwaNeedChageMaterial = TargetYuShe.gameObject.GetComponent<SiwaNeedChangeMaterial>();
            if (so_SiwaNeedChageMaterial == null)
            {
                return;
            }
            NeedChangeTarget.sharedMaterials = tempMateris;
        }

        private bool iSShowSiWa(IPartData ZhuanBeiData)
        {
            // Whether stockings are shown is decided entirely by the equipment service.
            return equipmentService.GetNeedShowSiWa(ZhuanBeiData);
        }

        private class EquipChanger
        {
        }
    }
