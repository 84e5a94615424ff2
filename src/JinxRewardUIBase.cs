/*
 * Shows one JinxReward in a reward slot by turning its rewardType string into a display kind and
 * then filling the matching group of inspector-wired widgets. SetRewardItem is the only public
 * entry and runs three steps in order: it classifies the reward by its type prefix, builds the UI
 * for that kind (loading a pooled 3D model for equipment, weapons and hair, or setting sprites and
 * a count label otherwise), and then reapplies captured colours. ShowItemGobj then activates
 * exactly one group root. A pooled model from the previous call is returned to the pool, with its
 * original layer restored, before a new one is loaded.
 */
using BrireRel;
using UnityEngine;
using System;
public class JinxRewardUIBase : MonoBehaviour
{
    #region User
    [HeaderAttribute("头像")]
    [SerializeField] protected GameObject gobjUserIcon;
    [SerializeField] protected UISprite sprUserIcon;
    [SerializeField] protected UISprite sprUserIconTybe;
	#endregion

	#region Equip


	[HeaderAttribute("衣服")]
    [SerializeField] protected GameObject gobjEquip; 
    [SerializeField] protected Transform transEquipmentModelPiont;
    [SerializeField] protected UISprite sprEquipType;
	[HeaderAttribute("手套")]
	[SerializeField] protected GameObject gobjEquip1;
	[SerializeField] protected Transform transEquipmentModelPiont1;
	[SerializeField] protected UISprite sprEquipType1;
	[HeaderAttribute("裤子")]
	[SerializeField] protected GameObject gobjEquip2;
	[SerializeField] protected Transform transEquipmentModelPiont2;
	[SerializeField] protected UISprite sprEquipType2;
	[HeaderAttribute("鞋子")]
	[SerializeField] protected GameObject gobjEquip3;
	[SerializeField] protected Transform transEquipmentModelPiont3;
	[SerializeField] protected UISprite sprEquipType3;
	#endregion


	#region Hair
	[HeaderAttribute("发型")]
    [SerializeField] protected GameObject gobjHair;
    [SerializeField] protected Transform transHairModelPiont;
    [SerializeField] protected UISprite sprHairType;
    #endregion

    #region Other
    [HeaderAttribute("其他")]
    [SerializeField] protected GameObject gobjOtherReward;
    [SerializeField] protected UILabel labOtherRewardCount;
    [SerializeField] protected UISprite sprOtherIcom;
    #endregion

    #region  Weapon
    [HeaderAttribute("武器")]
    [SerializeField] protected GameObject gobjWeapon;
    [SerializeField] protected Transform transWeaponModelPiont;
    [SerializeField] protected UISprite sprWeaponType;
    #endregion

    #region  MakeUp
    [HeaderAttribute("脸部")]
    [SerializeField] protected GameObject gobjMakeUp;
    [SerializeField] protected UISprite sprMakeUpIcon;
    [SerializeField] protected UISprite sprMakeUpType;

	#endregion

	#region  Holiday
	[HeaderAttribute("节日道具")]
	[SerializeField] protected	 GameObject gobjHoliday;
    [SerializeField] protected UILabel labHolidayRewardCount;
    [SerializeField] protected UISprite sprHolidayIcon;
	#endregion

	#region  Skin
	[HeaderAttribute("皮肤")]
	[SerializeField] protected GameObject gobjSkin;
	[SerializeField] protected UISprite SprSkinIcon;
	[SerializeField] protected UISprite SprSkinType;
	#endregion

 
    /// <summary>
    /// Pooled model currently shown, kept so the next SetRewardItemUI call can return it to
    /// ObjectPool.DefaultObjectPool.
    /// </summary>
    private GameObject mGobjRewardModel = null;
    private JinxReward mCurReward;
    private RewardModelType mModelType;
    /// <summary>
    /// Colours captured from labOtherRewardCount and sprHairType on each SetRewardItem call; null
    /// when those widgets are unassigned, in which case SetCountAndiConColor skips that colour.
    /// </summary>
    private Color32? ColorForCount = null;
    private Color32? ColorForIcon = null;

    /// <summary>
    /// When true, Log writes messages to the Unity console.
    /// </summary>
    [SerializeField]
    private bool OpenDebug = false;
    /// <summary>
    /// Entry point; call it again to show a different reward. When isNeedControlTypeICON is false
    /// the type sprites keep their current names; when isNeedContralClip is true loaded models go
    /// to layer 30, otherwise to the layer of their group root.
    /// </summary>
    public void SetRewardItem( JinxReward jinxReward,bool isNeedControlTypeICON=true,bool isNeedContralClip=true )
    {
        // Colours are read before the UI is rebuilt so SetCountAndiConColor can copy these two
        // reference widgets' colours onto every other count label and type sprite.
        if (labOtherRewardCount != null)
        {
            ColorForCount = labOtherRewardCount.color;
        }
        if (sprHairType != null)
        {
            ColorForIcon = sprHairType.color;
        }
        mCurReward = jinxReward;
        // mModelType must be set before SetRewardItemUI, because both GetRewardModelName and the
        // branch choice read it.
        SetRewardModelType();
        SetRewardItemUI(isNeedControlTypeICON, isNeedContralClip);
        SetCountAndiConColor();
    }

    /// <summary>
    /// Classifies by the first characters of rewardType, checked top to bottom. "a", "w", "e" and
    /// "h" match in either case, while "FD" and "k" are case-sensitive. For example "e1001" gives
    /// Equip, "FDzui01" gives MakeUp, and "K5" falls through to Other.
    /// </summary>
    private void SetRewardModelType()
    {
        if (mCurReward.rewardType.StartsWith("a") || mCurReward.rewardType.StartsWith("A"))
        {
            mModelType = RewardModelType.Icon;
        }
        else if ( mCurReward.rewardType.StartsWith("w") || mCurReward.rewardType.StartsWith("W"))
        {
            mModelType = RewardModelType.Weapon;
        }
        else if (mCurReward.rewardType.StartsWith("e") || mCurReward.rewardType.StartsWith("E"))
        {
            mModelType = RewardModelType.Equip;
        }
        else if (mCurReward.rewardType.StartsWith("h") || mCurReward.rewardType.StartsWith("H"))
        {
            mModelType = RewardModelType.Hair;
        }
        else if (mCurReward.rewardType.StartsWith("FD"))
        {
            mModelType = RewardModelType.MakeUp;
        }
        else if (mCurReward.rewardType.StartsWith("k"))
        {
            mModelType = RewardModelType.Skin;
        }
		else
        {
            mModelType = RewardModelType.Other;
        } 
    }
    /// <summary>
    /// Resolves the asset or sprite name for the current kind. Icon, MakeUp and Skin take
    /// spriteName from GoodsConfigService, Equip and Hair take PartPrefabPath from the ShanZhi
    /// service, and Other returns rewardType unchanged.
    /// </summary>
    private string GetRewardModelName()
    {
        string name;
        switch (mModelType)
        {
            case RewardModelType.Icon :
                {
                    name = GoodsConfigService.ShareSingleTon.GetGoodsInfo(mCurReward.rewardType).spriteName;
                    break;
                }
            case RewardModelType.Weapon:
                {
                    // Drops the one-letter prefix and parses the rest, so "w12" becomes id 12; a
                    // non-numeric remainder makes Int32.Parse throw.
                    int id = Int32.Parse(mCurReward.rewardType.Substring(1));
                    name = JinxServiceFactory.SharedJinxServiceFactory().GetZuoLuoDataService().GetZuoLuoData(id).PartPrefabPath;
                    break;
                }
            case RewardModelType.Equip:
            case RewardModelType.Hair:
                {
                    name = JinxServiceFactory.SharedJinxServiceFactory().GetShanZhiDataService().GetPartDataByPartId(mCurReward.rewardType).PartPrefabPath;
                    break;
                }
            case RewardModelType.MakeUp:
                {
                    name = GoodsConfigService.ShareSingleTon.GetGoodsInfo(mCurReward.rewardType).spriteName;
                    break;
                }
            case RewardModelType.Skin:
                {
                    name = GoodsConfigService.ShareSingleTon.GetGoodsInfo(mCurReward.rewardType).spriteName;
                    break;
                }
            default:
                {
                    name = mCurReward.rewardType;
                    break;
                }
		}
        return name;
    }


    /// <summary>
    /// Takes the mGobjRewardModel from the previous call and gives it back to the pool, then builds
    /// the new content for mModelType. Model kinds first return any children already under their
    /// model point to the pool, then request a model with a callback that parents it, positions it,
    /// switches group visibility and sets its layer.
    /// </summary>
    private void SetRewardItemUI(bool isNeedControlTypeICON = true, bool isNeedContralClip = true)
    {
        #region Recover
        if (mGobjRewardModel != null)
        {
            // BeforeLayer is -1 when no layer was overridden, so only a saved layer is restored
            // before the object goes back to the pool.
            if (BeforeLayer >= 0)
            {
                mGobjRewardModel.SetLayerEx(BeforeLayer);
            }
            ObjectPool.DefaultObjectPool.returnObjectToPool(mGobjRewardModel);
            mGobjRewardModel = null;
            // Reset so a later recovery without a new override does not reapply a stale layer.
            BeforeLayer = -1;
        }
        #endregion
        // Computed for every kind; for Weapon it is only used in the error log, because that
        // branch reads PartPrefabPath itself.
        string modelName=GetRewardModelName();
        if (mModelType == RewardModelType.Equip)
        {
			IPartData equip = JinxServiceFactory.SharedJinxServiceFactory().GetShanZhiDataService().GetPartDataByPartId(mCurReward.rewardType);
			GameObject targetGobj;
			Transform targetModelPoint;
			UISprite targetEquipType;
			// Picks the slot by part type: ShouTao, KuZi and XieZi use slots 1, 2 and 3 when those
			// fields are assigned, else the default slot; every other part type uses the default
			// slot.
			switch (equip.PartType)
			{
				case ZBPartType.ShouTao:
					{
						targetGobj = gobjEquip1 == null ? gobjEquip : gobjEquip1;
						targetModelPoint = transEquipmentModelPiont1 == null ? transEquipmentModelPiont : transEquipmentModelPiont1;
						targetEquipType = sprEquipType1 == null ? sprEquipType : sprEquipType1;
						break;
					}
				case ZBPartType.KuZi:
					{
						targetGobj = gobjEquip2 == null ? gobjEquip : gobjEquip2;
						targetModelPoint = transEquipmentModelPiont2 == null ? transEquipmentModelPiont : transEquipmentModelPiont2;
						targetEquipType = sprEquipType2 == null ? sprEquipType : sprEquipType2;
						break;
					}
				case ZBPartType.XieZi:
					{
						targetGobj = gobjEquip3 == null ? gobjEquip : gobjEquip3;
						targetModelPoint = transEquipmentModelPiont3 == null ? transEquipmentModelPiont : transEquipmentModelPiont3;
						targetEquipType = sprEquipType3 == null ? sprEquipType : sprEquipType3;
						break;
					}
				default:
					{
						targetGobj = gobjEquip;
						targetModelPoint = transEquipmentModelPiont;
						targetEquipType = sprEquipType;
						break;
					}
			}
			// Clears whatever is already parented under the chosen model point before the new
			// model is requested.
			if (targetModelPoint.childCount > 0)
            {
                for (int i = 0; i < targetModelPoint.childCount; i++)
                {
                    ObjectPool.DefaultObjectPool.returnObjectToPool(targetModelPoint.GetChild(i).gameObject);
                }
            }
            // The callback captures equip, the chosen targets and modelName; it runs with whatever
            // object the pool supplies and logs an error and stops on null.
            ObjectPool.DefaultObjectPool.GetObjectFromPool(modelName, (gameobjcet) =>
            {
                mGobjRewardModel = gameobjcet;
                if (mGobjRewardModel == null)
                {
                    Debug.LogError("没有这个模型啊====" + modelName);
                    return;
                }
                mGobjRewardModel.transform.parent = targetModelPoint;
                // Per-part Locate data overrides placement; without it a fixed default is used,
                // e.g. position (0, 0, -30) and uniform scale 300.
                if (equip.Locate != null)
                {
                    mGobjRewardModel.transform.localPosition = equip.Locate.IconPocation;
                    mGobjRewardModel.transform.localEulerAngles = equip.Locate.IconAngles;
                    mGobjRewardModel.transform.localScale = equip.Locate.IconScale;
                }
                else
                {
                    mGobjRewardModel.transform.localPosition = new Vector3(0, 0, -30f);
                    mGobjRewardModel.transform.localEulerAngles = new Vector3(-73f, -180f, 33f);
                    mGobjRewardModel.transform.localScale = Vector3.one * 300f;
                }
                if (isNeedControlTypeICON)
                {
                    targetEquipType.SetSpriteNameEx(GetSprEquipmentTpye(equip.PartType));
                }
                ShowItemGobj(targetGobj);
                // Layer defaults to the group root's layer and is replaced by 30 when clipping
                // control is requested.
                int layer = targetGobj.gameObject.layer;
                if (isNeedContralClip)
                {
                    layer = 30;
                }
                // Saves the model's own layer before overriding it, so the recovery step in the
                // next call can restore it before pooling.
                BeforeLayer = mGobjRewardModel.layer;
                mGobjRewardModel.SetLayerEx(layer);
            }, null, null, true, false);
        }
        else if (mModelType == RewardModelType.Weapon)
        {
            if (transWeaponModelPiont.childCount > 0)
            {
                for (int i = 0; i < transWeaponModelPiont.childCount; i++)
                {
                    ObjectPool.DefaultObjectPool.returnObjectToPool(transWeaponModelPiont.GetChild(i).gameObject);
                }
            }
            // Uses the same prefix-stripping id as GetRewardModelName and loads through
            // GetWeaponFromPool rather than GetObjectFromPool.
            ZuoLuoData weapon = JinxServiceFactory.SharedJinxServiceFactory().GetZuoLuoDataService().GetZuoLuoData(Int32.Parse(mCurReward.rewardType.Substring(1)));
            ObjectPool.DefaultObjectPool.GetWeaponFromPool(weapon.PartPrefabPath, (gameobject) =>
            {
                mGobjRewardModel = gameobject;
                if (mGobjRewardModel == null)
                {
                    Debug.LogError("没有这个模型啊====" + modelName);
                    return;
                }
                mGobjRewardModel.transform.parent = transWeaponModelPiont;

                if (weapon.Locate != null)
                {
                    mGobjRewardModel.transform.localPosition = weapon.Locate.IconPocation;
                    mGobjRewardModel.transform.localScale = weapon.Locate.IconScale;
                    mGobjRewardModel.transform.localEulerAngles = weapon.Locate.IconAngles;
                }
                else
                {
                    // Fallback weapon placement used when the ZuoLuo data carries no Locate:
                    // position (-9, -17, 0), scale 80 on each axis.
                    mGobjRewardModel.transform.localPosition = new Vector3(-9f, -17f, 0);
                    mGobjRewardModel.transform.localEulerAngles = new Vector3(-67f, 90f, 90f);
                    mGobjRewardModel.transform.localScale = new Vector3(80f, 80f, 80f);
                }

                // The weapon branch never changes sprWeaponType's sprite name; that sprite is only
                // recoloured in SetCountAndiConColor.
                ShowItemGobj(gobjWeapon);
                int layer = gobjWeapon.gameObject.layer;
                if (isNeedContralClip)
                {
                    layer = 30;
                }
                BeforeLayer = mGobjRewardModel.layer;
                mGobjRewardModel.SetLayerEx(layer);
            }, false, false, null, null, true);
        }
        else if (mModelType == RewardModelType.Hair)
        {
            if (transHairModelPiont.childCount > 0)
            {
                for (int i = 0; i < transHairModelPiont.childCount; i++)
                {
                    ObjectPool.DefaultObjectPool.returnObjectToPool(transHairModelPiont.GetChild(i).gameObject);
                }
            }
            ObjectPool.DefaultObjectPool.GetObjectFromPool(modelName, (gameobjcet) =>
            {
                mGobjRewardModel = gameobjcet;
                if (mGobjRewardModel == null)
                {
                    Debug.LogError("没有这个模型啊====" + modelName);
                    return;
                }
                mGobjRewardModel.transform.parent = transHairModelPiont;
                // Hair part data is fetched only for its PartType, which drives the type sprite;
                // placement is always the fixed values below, with scale 3.
                IPartData hair = JinxServiceFactory.SharedJinxServiceFactory().GetShanZhiDataService().GetPartDataByPartId(mCurReward.rewardType);
                mGobjRewardModel.transform.localPosition = new Vector3(0f, 0f, -30f);
                mGobjRewardModel.transform.localEulerAngles = new Vector3(0, 30f, 0);
                mGobjRewardModel.transform.localScale = Vector3.one * 3f;
                if (isNeedControlTypeICON)
                {
                    sprHairType.SetSpriteNameEx(GetSprEquipmentTpye(hair.PartType));
                }
                ShowItemGobj(gobjHair);
                int layer = gobjHair.gameObject.layer;
                if (isNeedContralClip)
                {
                    layer = 30;
                }
                BeforeLayer = mGobjRewardModel.layer;
                mGobjRewardModel.SetLayerEx(layer);
            }, null, null, true, false);
        }
        else if (mModelType == RewardModelType.Icon)
        {
            // The avatar-icon kind hands the goods info object itself to spriteName_UIAtlas and
            // loads no model.
            BrireRel.BrireRel_Extension.spriteName_UIAtlas(sprUserIcon, GoodsConfigService.ShareSingleTon.GetGoodsInfo(mCurReward.rewardType));
            ShowItemGobj(gobjUserIcon);
        }
        else if (mModelType == RewardModelType.MakeUp)
        {
            // modelName here is the GoodsConfigService spriteName; the type sprite comes from
            // keywords in the id via GetSprMakeUpTpye.
            this.sprMakeUpIcon.SetSpriteNameEx(modelName);
            if (isNeedControlTypeICON)
            {
                sprMakeUpType.SetSpriteNameEx(GetSprMakeUpTpye(mCurReward.rewardType));
            }

            ShowItemGobj(gobjMakeUp);
        }
        else if (mModelType == RewardModelType.Skin)
        {
            this.SprSkinIcon.SetSpriteNameEx(modelName);
			ShowItemGobj(gobjSkin);
        }
        else if (mModelType == RewardModelType.Holiday)
        {
            this.sprHolidayIcon.SetSpriteNameEx(modelName);
            BrireRel.UIViewEx.SetTextEx(this.labHolidayRewardCount, mCurReward.rewardCount);
            ShowItemGobj(gobjHoliday);
        }
		else
        {
            // Other rewards use rewardType directly as the sprite name and show rewardCount on the
            // label.
            BrireRel.BrireRel_Extension.spriteName_UIAtlas(sprOtherIcom, modelName);
            BrireRel.UIViewEx.SetTextEx(this.labOtherRewardCount, mCurReward.rewardCount);
            ShowItemGobj(this.gobjOtherReward);
        }
    }
    /// <summary>
    /// 这一部分显示的是null还是错乱的问题请注意
    /// </summary>
    private void ShowItemGobj(GameObject CurNeedShowObj)
    {
        // Activates the root that equals the argument and deactivates every other root. Equals is
        // called on the argument, so it must not be null.
        BrireRel.UIViewEx.SetActiveEx(gobjUserIcon, CurNeedShowObj.Equals(gobjUserIcon));
        BrireRel.UIViewEx.SetActiveEx(gobjEquip, CurNeedShowObj.Equals(gobjEquip));
        BrireRel.UIViewEx.SetActiveEx(gobjEquip1, CurNeedShowObj.Equals(gobjEquip1));
        BrireRel.UIViewEx.SetActiveEx(gobjEquip2, CurNeedShowObj.Equals(gobjEquip2));
        BrireRel.UIViewEx.SetActiveEx(gobjEquip3, CurNeedShowObj.Equals(gobjEquip3));
        BrireRel.UIViewEx.SetActiveEx(gobjHair, CurNeedShowObj.Equals(gobjHair));
        BrireRel.UIViewEx.SetActiveEx(gobjOtherReward, CurNeedShowObj.Equals(gobjOtherReward));
        BrireRel.UIViewEx.SetActiveEx(gobjWeapon, CurNeedShowObj.Equals(gobjWeapon));
        BrireRel.UIViewEx.SetActiveEx(gobjHoliday, CurNeedShowObj.Equals(gobjHoliday));
        BrireRel.UIViewEx.SetActiveEx(gobjMakeUp, CurNeedShowObj.Equals(gobjMakeUp));
        BrireRel.UIViewEx.SetActiveEx(gobjSkin, CurNeedShowObj.Equals(gobjSkin));
    }

    /// <summary>
    /// Maps a part type to a type-sprite name; any type without a case returns an empty string.
    /// </summary>
    private string GetSprEquipmentTpye(ZBPartType partType)
    {
        string strReturn = "";
        switch (partType)
        {
            case ZBPartType.YiFu:
                {
                    strReturn = "a1-yifu";
                    break;
                }
            case ZBPartType.ShouTao:
                {
                    strReturn = "a1-shou";
                    break;
                }
            case ZBPartType.KuZi:
                {
                    strReturn = "a1-kuzi";
                    break;
                }
            case ZBPartType.XieZi:
                {
                    strReturn = "a1-xiezi";
                    break;
                }
            case ZBPartType.FaXing:
                {
                    strReturn = "a1-maozi";
                    break;
                }
		}
        Log("SpriteName===" + strReturn);
        return strReturn;
    }

    /// <summary>
    /// Substring search in the order "zui", "eyesball", "yanying"; the first hit wins, and an id
    /// with none of them yields an empty string.
    /// </summary>
    private string GetSprMakeUpTpye(string makeUpId)
    {
        string strReturn = "";
        if (makeUpId.IndexOf("zui")>=0)
        {
            strReturn = "a1-mouth";
        }
        else if (makeUpId.IndexOf("eyesball") >= 0)//眼球
        {
            strReturn = "a1-eyesBall";
        }
        else if (makeUpId.IndexOf("yanying") >= 0)
        {
            strReturn = "a1-yanying";
        }
        return strReturn;
    }
    /// <summary>
    /// Runs after the UI is built and pushes the captured count colour onto both count labels and
    /// the captured icon colour onto every type sprite. The hair-type sprite is both the colour
    /// source and one of the targets.
    /// </summary>
    private void SetCountAndiConColor()
    {
        if (ColorForCount!=null)
        {
            Color32 curColorForCount = (Color32)ColorForCount;
            BrireRel.UIViewEx.SetColorEx(labOtherRewardCount, curColorForCount);
            // Called as an extension on labHolidayRewardCount, unlike the static call on the line
            // above.
            labHolidayRewardCount.SetColorEx(curColorForCount);
        }
        if (ColorForIcon!=null)
        {
            Color32 curColorForIcon = (Color32)ColorForIcon;
            BrireRel.UIViewEx.SetColorEx(sprUserIconTybe, curColorForIcon);
            BrireRel.UIViewEx.SetColorEx(sprMakeUpType, curColorForIcon);
            BrireRel.UIViewEx.SetColorEx(sprEquipType, curColorForIcon);
			BrireRel.UIViewEx.SetColorEx(sprEquipType1, curColorForIcon);
			BrireRel.UIViewEx.SetColorEx(sprEquipType2, curColorForIcon);
			BrireRel.UIViewEx.SetColorEx(sprEquipType3, curColorForIcon);
			BrireRel.UIViewEx.SetColorEx(sprWeaponType, curColorForIcon);
            BrireRel.UIViewEx.SetColorEx(SprSkinType, curColorForIcon);
            BrireRel.UIViewEx.SetColorEx(sprHairType, curColorForIcon);
        }
    }
    /// <summary>
    /// Prefixes messages with this GameObject's name and prints nothing unless OpenDebug is set.
    /// </summary>
    private void Log(object msg)
    {
        if (OpenDebug)
        {
            Debug.Log(gameObject.name +"==="+ msg.ToStringEX());
        }
    }


    /// <summary>
    /// Original layer of mGobjRewardModel before it was set to the display layer; -1 means there is
    /// nothing to restore.
    /// </summary>
    private int BeforeLayer = -1;
}
