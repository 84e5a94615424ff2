/*
 * Holds the string IDs that describe a character model: hair, four equipment slots, weapon, skin,
 * facial details and pose, plus a showcase sound name and its volume. All of these are
 * Unity-serializable fields with inspector labels. The parameterless constructor fills every
 * string with an empty string. The data constructors fill each slot from part data keyed by part
 * type. When a slot, skin or facial detail is missing, they fall back to defaults from the game
 * services.
 */
using System;
using System.Collections.Generic;
using BrireRel;
using UnityEngine;

[Serializable]
public class BuildRoleModelInfo
{
	[CustomLabel("发型ID - 例如：h00_4")]
	public string hair;

	[CustomLabel("上衣ID - 例如：e00_0")]
	public string equipment_0;

	[CustomLabel("手套ID - 例如：e00_1")]
	public string equipment_1;

	[CustomLabel("裤子ID - 例如：e00_2")]
	public string equipment_2;

	[CustomLabel("鞋子ID - 例如：e00_3")]
	public string equipment_3;

	[CustomLabel("武器ID - 例如：001")]
	public string weapon;

	[CustomLabel("皮肤ID - 例如：k000")]
	public string skin;

	[CustomLabel("嘴ID - 例如：FD_zui00_1")]
	public string mouth;

	[CustomLabel("眼球ID - 例如：FD_eyesball0_1")]
	public string eyes;

	[CustomLabel("眼球ID2 - 例如：FD_eyesball0_1")]
	public string eyes2;

	[CustomLabel("眼影ID - 例如：FD_yanying00_1")]
	public string yanying;

	[CustomLabel("姿态ID - 例如：Pose_e66")]
	public string ziTaiId;

	[CustomLabel("展示套装播放的音效")]
	public string AudioName;

	[CustomLabel("展示套装播放的音效音量")]
	[Range(0f, 1f)]
	public float AudioVo;

	/// <summary>
	/// Empty strings rather than null, so a freshly created inspector entry has no null IDs;
	/// AudioVo keeps its default of 0.
	/// </summary>
	public BuildRoleModelInfo()
	{
		hair = "";
		equipment_0 = "";
		equipment_1 = "";
		equipment_2 = "";
		equipment_3 = "";
		weapon = "";
		skin = "";
		mouth = "";
		eyes = "";
		eyes2 = "";
		yanying = "";
		ziTaiId = "";
		AudioName = "";
	}

	/// <summary>
	/// Only turns PartDataList into a dictionary keyed by each part's PartType, then chains to the
	/// dictionary constructor with every other argument unchanged.
	/// </summary>
	public BuildRoleModelInfo(ShanZhiData zhanZhiData, int weaponId = -1, LuFeiData luFeiData = null, ILuFeiDetailData EyeShadow0 = null, ILuFeiDetailData EyeBalls1 = null, ILuFeiDetailData Mouth2 = null, ILuFeiDetailData EyeBalls3 = null, string ziTaiId = "")
		: this(zhanZhiData.PartDataList.ToDictionaryEx((IPartData x) => x.PartType, (IPartData x) => x), weaponId, luFeiData, EyeShadow0, EyeBalls1, Mouth2, EyeBalls3, ziTaiId)
	{
	}

	/// <summary>
	/// This constructor does not chain to the parameterless one, so weapon (when weaponId is
	/// negative) and AudioName keep the default value of null.
	/// </summary>
	public BuildRoleModelInfo(Dictionary<ZBPartType, IPartData> partDatas, int weaponId = -1, LuFeiData luFeiData = null, ILuFeiDetailData EyeShadow0 = null, ILuFeiDetailData EyeBalls1 = null, ILuFeiDetailData Mouth2 = null, ILuFeiDetailData EyeBalls3 = null, string ziTaiId = "")
	{
		// Each of the five slots follows the same pattern: use the supplied part if the dictionary
		// has that type, otherwise ask the part data service for the default part of that type at
		// index 0.
		if (!partDatas.TryGetValue(ZBPartType.FaXing, out var value))
		{
			value = JinxServiceFactory.SharedJinxServiceFactory().GetShanZhiDataService().GetDefaultPartByPartType(ZBPartType.FaXing, 0);
		}
		hair = value.RoleModelEquipPrefabId;
		if (!partDatas.TryGetValue(ZBPartType.YiFu, out value))
		{
			value = JinxServiceFactory.SharedJinxServiceFactory().GetShanZhiDataService().GetDefaultPartByPartType(ZBPartType.YiFu, 0);
		}
		equipment_0 = value.RoleModelEquipPrefabId;
		if (!partDatas.TryGetValue(ZBPartType.ShouTao, out value))
		{
			value = JinxServiceFactory.SharedJinxServiceFactory().GetShanZhiDataService().GetDefaultPartByPartType(ZBPartType.ShouTao, 0);
		}
		equipment_1 = value.RoleModelEquipPrefabId;
		if (!partDatas.TryGetValue(ZBPartType.KuZi, out value))
		{
			value = JinxServiceFactory.SharedJinxServiceFactory().GetShanZhiDataService().GetDefaultPartByPartType(ZBPartType.KuZi, 0);
		}
		equipment_2 = value.RoleModelEquipPrefabId;
		if (!partDatas.TryGetValue(ZBPartType.XieZi, out value))
		{
			value = JinxServiceFactory.SharedJinxServiceFactory().GetShanZhiDataService().GetDefaultPartByPartType(ZBPartType.XieZi, 0);
		}
		equipment_3 = value.RoleModelEquipPrefabId;
		// A negative weaponId, including the default -1, leaves weapon unset.
		if (weaponId >= 0)
		{
			// The "D3" format string zero-pads to three digits under standard .NET formatting, for
			// example 7 becomes "007".
			weapon = IntTool.ToStringEX(weaponId, "D3");
		}
		if (luFeiData == null)
		{
			// A null luFeiData is replaced by the character's default, so the skin and every
			// facial fallback below read from that default.
			luFeiData = JinxServiceFactory.SharedJinxServiceFactory().GetJinxRoleService().GetCharacterDefaultLuFei();
		}
		skin = luFeiData.GoodListID;
		// Each facial part uses the explicit argument when given, otherwise the matching entry in
		// luFeiData.DetailPreference.
		yanying = ((EyeShadow0 != null) ? EyeShadow0.GoodListID : luFeiData.DetailPreference.EyeShadow0.GoodListID);
		eyes = ((EyeBalls1 != null) ? EyeBalls1.GoodListID : luFeiData.DetailPreference.EyeBalls1.GoodListID);
		mouth = ((Mouth2 != null) ? Mouth2.GoodListID : luFeiData.DetailPreference.Mouth2.GoodListID);
		eyes2 = ((EyeBalls3 != null) ? EyeBalls3.GoodListID : luFeiData.DetailPreference.EyeBalls3.GoodListID);
		this.ziTaiId = ziTaiId;
	}
}
