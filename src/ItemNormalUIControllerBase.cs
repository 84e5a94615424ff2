/*
 * Displays one reward in the UI. The reward's type string is classified by its leading letters
 * into weapon, equipment, hair, makeup or other; the matching container is activated, the others
 * are hidden, and the type-specific part is filled in. Weapons and equipment get a 3D model from
 * the default object pool, parented under a model point and posed from locate tables that are
 * loaded lazily from the data service, with fixed fallbacks. Hair, makeup and other rewards use
 * atlas sprites, and other rewards also show their count. The last classified type is kept so
 * ResetRewardUIShow can clear the old model point before showing a new reward.
 */
using BrireRel;
using System.Collections.Generic;
using UnityEngine;

public class ItemNormalUIControllerBase : MonoBehaviour
{
    [SerializeField]
    protected GameObject GobjWeapon;
    [SerializeField]
    protected GameObject GobjEquipment;
    [SerializeField]
    protected GameObject GobjHair;
    [SerializeField]
    protected GameObject GobjIcon;
    [SerializeField]
    protected GameObject GobjMakeUp;
    [SerializeField]
    protected GameObject GobjWeaponModelPoint;
    [SerializeField]
    protected GameObject GobjEquipmentModelPoint;
    [SerializeField]
    protected UISprite EquipSprItemType;
    [SerializeField]
    protected UISprite SprIcon;
    [SerializeField]
    protected UISprite SprHair;
    [SerializeField]
    protected UISprite SprMakeUp;
    [SerializeField]
    protected UISprite SprMakeUpType;
    [SerializeField]
    protected UISprite SprHairType;
    [SerializeField]
    protected UILabel LabRewardCount;

    [SerializeField]
    protected int m_ModelLayer;


    public JinxReward reward;


    protected GameObject model;


    /// <summary>
    /// Type of the reward last passed to SetRewardUIShow; ResetRewardUIShow reads it to know which
    /// model point to clear. It starts as weapon, the enum's first value.
    /// </summary>
    private ItemType tempItemType;


    /// <summary>
    /// Clears leftover children of the previous reward's model point, keeping the current pooled
    /// model, then shows the new reward. Hair, makeup and other rewards have no model point to
    /// clear.
    /// </summary>
    public void ResetRewardUIShow(JinxReward reward)
    {
        switch (tempItemType)
        {
            case ItemType.weapon:
                RemoveRewardModel(GobjWeaponModelPoint);
                break;
            case ItemType.equipment:
                RemoveRewardModel(GobjEquipmentModelPoint);
                break;
            default:
                break;
        }

        SetRewardUIShow(reward);
    }
    public void SetRewardUIShow(JinxReward reward)
    {
        this.reward = reward;
        // Classification must come first, because ShowRewardGobj and the switch below both depend
        // on it.
        tempItemType = GetItemTypeFromRewardType(reward.rewardType);

        ShowRewardGobj(tempItemType);

        switch (tempItemType)
        {
            case ItemType.weapon:
                SetRewardModel(GobjWeaponModelPoint, reward);
                break;
            case ItemType.equipment:
                SetRewardModel(GobjEquipmentModelPoint, reward);
                SetEquipSprItemTpye(reward.rewardType);
                break;
            case ItemType.hair:
                SprHair.spriteName_UIAtlas(reward.rewardType);
                // The type marker shows only for h/H rewards; k/K rewards are also classed as hair
                // but get no marker.
                UIViewEx.SetActiveEx(SprHairType, (reward.rewardType.StartsWith("h") || reward.rewardType.StartsWith("H")));
                break;
            case ItemType.other:
                SprIcon.spriteName_UIAtlas(reward.rewardType);
                LabRewardCount.SetTextEx(reward.rewardCount.ToString());
                break;
            case ItemType.makeup:
                SprMakeUp.spriteName_UIAtlas(reward.rewardType);
                SetMakeUpSprItemType(reward.rewardType);
                break;
            default:
                break;
        }
    }

    void ShowRewardGobj(ItemType type)
    {
        GobjWeapon.SetActiveEx(type == ItemType.weapon);
        GobjEquipment.SetActiveEx(type == ItemType.equipment);
        GobjHair.SetActiveEx(type == ItemType.hair);
        GobjIcon.SetActiveEx(type == ItemType.other);
        GobjMakeUp.SetActiveEx(type == ItemType.makeup);
    }

    /// <summary>
    /// Clears stray children, returns the current model to the pool, then requests a new one. Model
    /// and pose are set only inside the pool callback, so until it runs the model field still
    /// refers to the returned object.
    /// </summary>
    void SetRewardModel(GameObject GobjModelPoint, JinxReward reward)
    {
        RemoveRewardModel(GobjModelPoint);

        if (model != null)
        {
            ObjectPool.DefaultObjectPool.returnObjectToPool(model);
        }
        ObjectPool.DefaultObjectPool.GetObjectFromPool(GetRewardModelName(reward), (gobj) =>
        {
            model = gobj;
            SetRewardModelPOS(GobjModelPoint,reward);
            model.SetLayerEx(m_ModelLayer);
        }
        );
    }
    void RemoveRewardModel(GameObject GobjModelPoint)
    {
        // The child count is cached before the loop, and Object.Destroy is deferred to the end of
        // the frame, so children stay in place and indices remain valid while iterating. The
        // current model is skipped because it goes back to the pool instead of being destroyed.
        for (int i = 0, len = GobjModelPoint.transform.childCount; i < len; i++)
        {
            GameObject child = GobjModelPoint.transform.GetChild(i).gameObject;
            if (child != model)
            {
                GameObject.Destroy(child);
            }
        }
    }
    /// <summary>
    /// Equipment pose table, loaded from the data service on first access and then cached for this
    /// component.
    /// </summary>
    protected Dictionary<string, EquipmentLocate> _locateDic;
    protected Dictionary<string, EquipmentLocate> locateDic
    {
        get
        {
            if (_locateDic == null)
            {
                _locateDic = JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetEquipmentLocate();
            }
            return _locateDic;
        }
    }

    protected Dictionary<int, WeaponLocate> _weaponLocate; 
    /// <summary>
    /// Weapon pose table keyed by integer id, loaded once on first access like locateDic.
    /// </summary>
    protected Dictionary<int, WeaponLocate>weaponLocate { 
        get {
            if (_weaponLocate == null)
            {
                _weaponLocate = JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetWeaponLocate();
                
            }
            return _weaponLocate;
        }
    }
    /// <summary>
    /// Picks a resource path from the first letter of rewardType, so rewardType must be non-empty.
    /// For example, default character ID 3 with "e101" gives "InGameCharacters/c03_e101_UI", and
    /// "w12" gives "Weapon/W12" (Replace turns every lowercase w into W). Any other reward uses the
    /// goods config's modelResourcePath.
    /// </summary>
    protected virtual string GetRewardModelName(JinxReward resultReward)
    {
        string modelName = "";
        if (resultReward.rewardType.Substring(0, 1).Equals("e") || resultReward.rewardType.Substring(0, 1).Equals("E"))
        {
            modelName = "InGameCharacters/c" +JinxServiceFactory.SharedJinxServiceFactory().GetJinxPlayerService().GetDefaultCharacterID().ToString("D2")+ "_" + resultReward.rewardType + "_UI";
        }
        else if (resultReward.rewardType.Substring(0, 1).Equals("w") || resultReward.rewardType.Substring(0, 1).Equals("W"))
        {
            modelName = "Weapon/" + resultReward.rewardType.Replace("w", "W");
        }
        else
            modelName = GoodsConfigService.ShareSingleTon.GetGoodsInfo(resultReward.rewardType).modelResourcePath;
        return modelName;
    }

    /// <summary>
    /// Does nothing until the pool has supplied a model. Equipment poses are keyed by the part's
    /// UniqueId and weapon poses by the ZuoLuoData UniqueIdInt; a missing key falls back to a fixed
    /// position, rotation and scale.
    /// </summary>
    protected virtual void SetRewardModelPOS(GameObject GobjModelPoint,  JinxReward reward)
    {
        if (model != null)
        {
            model.transform.parent = GobjModelPoint.transform;

            if (reward.rewardType.StartsWith("e") || reward.rewardType.StartsWith("E"))
            {
                var partData = JinxServiceFactory.SharedJinxServiceFactory().GetShanZhiDataService().GetPartDataByPartId(reward.rewardType);

                EquipmentLocate locate;
                if (locateDic.TryGetValue(partData.UniqueId,out locate))
                {
                    model.transform.localPosition = locate.IconPocation;
                    model.transform.localEulerAngles = locate.IconAngles;
                    model.transform.localScale = locate.IconScale;
                }
                else
                {
                    model.transform.localPosition = new Vector3(0, 0, -30);
                    model.transform.localEulerAngles = new Vector3(-73, -180, 33);
                    model.transform.localScale = Vector3.one * 300;
                }
            }
            else if (reward.rewardType.StartsWith("w") || reward.rewardType.StartsWith("W"))
            {
                // Parses everything after the first character as the id, so "w12" looks up 12; a
                // non-numeric remainder makes int.Parse throw.
                ZuoLuoData zuoluoData = JinxServiceFactory.SharedJinxServiceFactory().GetZuoLuoDataService().GetZuoLuoData(int.Parse(reward.rewardType.Substring(1)));
                WeaponLocate locate;
                if (weaponLocate.TryGetValue(zuoluoData.UniqueIdInt, out locate))
                {
                    model.transform.localPosition = locate.IconPocation;
                    model.transform.localScale = locate.IconScale;
                    model.transform.localEulerAngles = locate.IconAngles;

                }
                else
                {
                    model.transform.localPosition = new Vector3(-9f, -17f, 0);
                    model.transform.localEulerAngles = new Vector3(-67f, 90f, 90f);
                    model.transform.localScale = new Vector3(80f, 80f, 80f);
                }
            }

        }
    }

    /// <summary>
    /// Chooses the slot icon from the last character of the name. The endings "0" to "3" map to
    /// four sprites, so "e1012" gives "a1-kuzi". Any other ending leaves spriteName empty and
    /// passes false as the second argument.
    /// </summary>
    void SetEquipSprItemTpye(string ItemName)
    {
        string spriteName = "";

        switch (ItemName.Substring(ItemName.Length - 1))
        {
            case "0":
                spriteName = "a1-yifu";
                break;
            case "1":
                spriteName = "a1-shou";
                break;
            case "2":
                spriteName = "a1-kuzi";
                break;
            case "3":
                spriteName = "a1-xiezi";
                break;
        }

        EquipSprItemType.SetSpriteNameEx(spriteName, !string.IsNullOrEmpty(spriteName));
    }
    /// <summary>
    /// Checks substrings in the order zui, eyesball, yanying and takes the first match. No match
    /// gives an empty name and passes false.
    /// </summary>
    void SetMakeUpSprItemType(string ItemName)
    {
        var spriteName = "";
        if (ItemName.IndexOf("zui") >= 0)
        {
            spriteName = "a1-mouth";
        }
        else if (ItemName.IndexOf("eyesball") >= 0)
        {
            spriteName = "a1-eyesBall";
        }
        else if (ItemName.IndexOf("yanying") >= 0)
        {
            spriteName = "a1-yanying";
        }
        SprMakeUpType.SetSpriteNameEx(spriteName, !string.IsNullOrEmpty(spriteName));
    }
    enum ItemType
    {
        weapon,
        equipment,
        hair,
        makeup,
        other
    }

    /// <summary>
    /// Prefixes are tested in this order and the first match wins. Only a lowercase "fd" or
    /// uppercase "FD" prefix counts as makeup, and anything unmatched falls to other.
    /// </summary>
    ItemType GetItemTypeFromRewardType(string rewardType)
    {
        if (rewardType.StartsWith("e") || rewardType.StartsWith("E"))
        {
            return ItemType.equipment;
        }
        else if (rewardType.StartsWith("w") || rewardType.StartsWith("W"))
        {
            return ItemType.weapon;
        }
        else if (rewardType.StartsWith("h") || rewardType.StartsWith("H") || rewardType.StartsWith("k") || rewardType.StartsWith("K"))
        {
            return ItemType.hair;
        }
        else if (rewardType.StartsWith("fd") || rewardType.StartsWith("FD"))
        {
            return ItemType.makeup;
        }
        else
        {
            return ItemType.other;
        }
    }
}
