/*
 * Loads and dresses the character model shown in the pose window and plays the selected pose on
 * it. InitRoleModelController takes the default character's prefab from the object pool under
 * ModelParent. It caches ModelNodeAttrs and the animation switcher, dresses the model, then
 * invokes the callback, so RefreshRoleEquip and ChangeZiTai depend on that load. Dressing applies
 * default equipment parts and skin, creates or reuses a BraControllerButton, turns on the weapon
 * joint and equips the default ZuoLuo's prefab. ChangeZiTai wraps two specific pose ids in special
 * config types before the pose animation plays.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BrireRel;
using UnityEngine;

public class ZiTaiWindowRoleModelController : MonoBehaviour
{
    [SerializeField]private Transform ModelParent;

	[SerializeField]
	private Transform BraButtonParent;

	private GameObject roleModel;
	private BraControllerButton mBraController;
	private SwitchAnimationPlayerInUI switchAnimationPlayerInUI;
	private ModelNodeAttrs modelNodeAttm;

	public void InitRoleModelController(Action onComplete)
    {
        LoadRoleModel(onComplete);
    }

	/// <summary>
	/// 不停刷新角色装备情况，准备装备到角色身上
	/// </summary>
	public void RefreshRoleEquip()
	{
        // Does nothing until LoadRoleModel's callback has stored roleModel.
        if (roleModel != null)
        {
			//先设置没戴枕头的角色
			int defaultRoleId = JinxServiceFactory.SharedJinxServiceFactory().GetJinxPlayerService().GetDefaultCharacterID();
			// Parts and skin go on before the weapon, and the layer is set last, after both have
			// changed the model.
			SetRoleShanZhi(defaultRoleId);

			//设置角色装备武器
			SetRoleWeapon(defaultRoleId);

			//设置层级
			roleModel.SetLayerEx(8, true);
		}
	}

	public void ChangeZiTai(ShanZhiZiTaiConfig config)
    {
		if(config != null)
        {
			// Pose_e66 is combined with the first entry of GetYuSheDatas, which must exist, and
			// Pose_e84 is wrapped as a Sailor config; other ids, and null, pass through unchanged.
			if (config.ZiTaiId == "Pose_e66")
			{
				config = new ShanZhiZiTaiConfig_HenShin(config, JinxServiceFactory.SharedJinxServiceFactory().GetShanZhiDataService().GetYuSheDatas()[0]);
			}
			else if(config.ZiTaiId == "Pose_e84")
            {
				config = new ShanZhiZiTaiConfig_Sailor(config);
			}
		}
		
        int curZuoLuoUniqueID = JinxServiceFactory.SharedJinxServiceFactory().GetZuoLuoDataService().GetDefaultZuoLuo().UniqueIdInt;
		// The callback's flag decides whether the weapon, DaoGuang and Tuowei roots are shown for
		// this pose.
		modelNodeAttm.PlayShanZhiAnimator(config, curZuoLuoUniqueID,(bool canShowWeapon) => { //根据武器配置文件播放战友姿态动画
			//设置角色的武器与陀螺显示隐藏
			modelNodeAttm.trsfRootWeapon.SetActiveEx(canShowWeapon);
			modelNodeAttm.trsfRootDaoGuang.SetActiveEx(canShowWeapon);
			modelNodeAttm.trsfRootTuowei.SetActiveEx(canShowWeapon);
		});
	}
	private void LoadRoleModel(Action onComplete)
    {
		string curLuId = JinxServiceFactory.SharedJinxServiceFactory().GetJinxRoleService().GetDefaultCharacter().characterId;
		JinxCharacterData jinxCharacterData = JinxServiceFactory.SharedJinxServiceFactory().GetJinxCharacterData().GetCharacterData(curLuId);
		GetRoleModelObj(jinxCharacterData.characterPrefabName, delegate (GameObject gobj)
		{
			roleModel = gobj;
			// Expects SwitchAnimationPlayerInUI on the prefab's first child.
			switchAnimationPlayerInUI = roleModel.transform.GetChild(0).GetComponent<SwitchAnimationPlayerInUI>();
			switchAnimationPlayerInUI.SetAnimationControllerToRankPage(false);
			modelNodeAttm = roleModel.GetComponent<ModelNodeAttrs>();

			// Dressing runs before onComplete, so the window builds its buttons against a dressed
			// model.
			RefreshRoleEquip();

			if (onComplete != null)
				onComplete();
		});
	}

	//加载角色
	private void GetRoleModelObj(string characterPrefabName, Action<GameObject> CallBack)
	{
		ObjectPool.DefaultObjectPool.GetObjectFromPool(characterPrefabName, (obj) =>
		{
			// Resets the local transform so a pooled object sits exactly at ModelParent whatever
			// its earlier use.
			obj.transform.parent = ModelParent;
			obj.transform.localPosition = Vector3.zero;
			obj.transform.localEulerAngles = Vector3.zero;
			obj.transform.localScale = Vector3.one;
			
			obj.SetActiveEx(true);
			CallBack(obj);
		});
	}

	private void SetRoleShanZhi(int chanaracterId)
    {
		// Every default part for the character is swapped onto roleModel in the order the
		// dictionary yields its values.
		List<IPartData> partData = JinxServiceFactory.SharedJinxServiceFactory().GetShanZhiDataService().GetDefaultEquipmentParts(chanaracterId).Select(x => x.Value).ToList();
		for(int i = 0; i < partData.Count; ++i)
        {
			IPartData data = partData[i];
			JinxModeCompounder.sharedModeCompounder().ChangeTargetEquiptPart(roleModel, chanaracterId, data, false, false);
		}
		string curLuId = JinxServiceFactory.SharedJinxServiceFactory().GetJinxRoleService().GetDefaultCharacter().characterId;
		var dbskin = JinxServiceFactory.SharedJinxServiceFactory().GetJinxRoleService().GetCharacterDefaultLuFei(curLuId);
		ModelNodeAttrs.changeCharacterSkin(roleModel, dbskin);

		// The button is created once, through an asynchronous callback, and later refreshes point
		// it at the model again with the new skin's GoodListID.
		if(mBraController != null)
		{
			mBraController.SetOnControllRoleModels(roleModel, dbskin.GoodListID);
		}
		else
        {
			BraControllerButton.InstantiateButton(BraButtonParent, (BraControllerButton script) => { //初始化枕头按钮
				mBraController = script;
				mBraController.SetOnControllRoleModels(roleModel, dbskin.GoodListID);
			});

		}
			
		
	}

	private void SetRoleWeapon(int chanaracterId)
	{
		// Turns on the first child of the weapon joint before the default ZuoLuo's prefab is
		// attached to the model.
		modelNodeAttm.TSMGWorldJoint.GetChild(0).SetActiveEx(true);

		ZuoLuoData data = JinxServiceFactory.SharedJinxServiceFactory().GetZuoLuoDataService().GetDefaultZuoLuo();
		JinxModeCompounder.sharedModeCompounder().ChangeTargetEquiptPart(roleModel, chanaracterId, 6, data.RoleModelEquipPrefabId, false, false);
	}

}
