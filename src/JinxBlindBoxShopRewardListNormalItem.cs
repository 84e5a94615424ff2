/*
 * Fills one row of the blind-box reward list with a preview chosen by the reward's model type.
 * Equipment, hair and user-icon rewards take a model from the object pool and parent it under the
 * matching anchor, returning the row's previous model first. Holiday and other rewards only set a
 * sprite and a count. Each branch ends by calling ShowItemGobj, so only the matching container is
 * visible, and then sets or hides the PinJie label. RefreshButton shows the check mark when
 * CurRewardIsOwn is true.
 */
using UnityEngine;
using BrireRel;

public class JinxBlindBoxShopRewardListNormalItem : JinxBlindBoxShopRewardItemBase
{
    [SerializeField] Transform gobjUserIcon;
    [SerializeField] Transform gobjEquip;
    [SerializeField] Transform gobjHair;
    [SerializeField] Transform gobjOtherReward;
    [SerializeField] Transform gobjHoliday;
    [SerializeField] UILabel labHolidayRewardCount;
    [SerializeField] UILabel labOtherRewardCount;
    [SerializeField] Transform hairModelPoint;

    [SerializeField] UISprite sprEquipIcon1;
    [SerializeField] UISprite sprEquipIcon2;
    [SerializeField] Transform UserIconPrefabPaPa;
    [SerializeField] UISprite sprHolidayIcom;
    [SerializeField] UISprite sprOtherIcom;
    [SerializeField] GameObject gobjGou;
    [SerializeField] Transform EquipModelPoint;
    [SerializeField] UILabel labSuoYouPinJie;


    /// <summary>
    /// Model currently shown in this row, whichever branch loaded it; the next pooled load returns
    /// it to the pool first.
    /// </summary>
    GameObject objRewardModel;

    /// <summary>
    /// After the base setup, the equipment container is moved to layer 30, the same layer the
    /// pooled equipment and hair models get.
    /// </summary>
    public override void IntiItem(BlindBoxRewardData reward)
    {
        base.IntiItem(reward);
        if (gobjEquip!=null)
        {
            gobjEquip.gameObject.layer = 30;
        }       
    }
    /// <summary>
    /// The check mark follows CurRewardIsOwn for the current reward.
    /// </summary>
    protected override void RefreshButton()
    {
        gobjGou.SetActiveEx(CurRewardIsOwn(CurReward.reward));
    }
    protected override void SetRewardItem(BlindBoxRewardData reward)
    {
        if (reward.rewardModelType == RewardModelType.Equip)
        {
            if (objRewardModel != null)
            {
                ObjectPool.DefaultObjectPool.returnObjectToPool(objRewardModel);
            }
            ObjectPool.DefaultObjectPool.GetObjectFromPool(reward.RewardModelName, (gameobject) =>
            {
                objRewardModel = gameobject;
                objRewardModel.transform.parent = EquipModelPoint;
                // Part data supplies the placement through Locate and the PinJie shown on the
                // label. Without Locate, a fixed position, rotation and scale of 300 are used.
                IPartData partData = JinxServiceFactory.SharedJinxServiceFactory().GetShanZhiDataService().GetPartDataByPartId(reward.reward.rewardType);
                if (partData.Locate!=null)
                {
                    objRewardModel.transform.localPosition = partData.Locate.IconPocation;
                    objRewardModel.transform.localEulerAngles = partData.Locate.IconAngles;
                    objRewardModel.transform.localScale = partData.Locate.IconScale;
                }
                else
                {
                    objRewardModel.transform.localPosition = new Vector3(0, 0, -30);
                    objRewardModel.transform.localEulerAngles = new Vector3(-73, -180, 33);
                    objRewardModel.transform.localScale = Vector3.one * 300;
                }
                // Picks the slot sprite from the last character of the part's UniqueId.
                SetSprEquipmentTpye(partData.UniqueId);
                objRewardModel.SetLayerEx(30, true);
                ShowItemGobj(gobjEquip);
                labSuoYouPinJie.SetPinJieLabel(partData.PinJie);
                labSuoYouPinJie.SetActiveEx(true);
            });
        }
        else if (reward.rewardModelType == RewardModelType.Hair)
        {
            if (objRewardModel != null)
            {
                ObjectPool.DefaultObjectPool.returnObjectToPool(objRewardModel);
            }
            ObjectPool.DefaultObjectPool.GetObjectFromPool(reward.RewardModelName, (gameobject) =>
            {
                objRewardModel = gameobject;
                // Hair always uses a fixed placement with scale 3. Its PinJie comes from the same
                // part lookup by rewardType.
                objRewardModel.transform.parent = hairModelPoint;
                objRewardModel.transform.localPosition = new Vector3(0, 0, -30);
                objRewardModel.transform.localEulerAngles = new Vector3(0, 30, 0);
                objRewardModel.transform.localScale = Vector3.one * 3;
                objRewardModel.SetLayerEx(30, true);
                ShowItemGobj(gobjHair);
                labSuoYouPinJie.SetPinJieLabel(JinxServiceFactory.SharedJinxServiceFactory().GetShanZhiDataService().GetPartDataByPartId(reward.reward.rewardType).PinJie);
                labSuoYouPinJie.SetActiveEx(true);
            });
        }
        else if (reward.rewardModelType == RewardModelType.Icon)
        {
            // Icon rewards look up the UserIcon by sprite name and pool its PrePath prefab. The
            // object is deactivated while it is reparented and reset, then enabled.
            UserIcon usericondata = JinxServiceFactory.SharedJinxServiceFactory().GetUserIconDataService().GetUserIconBySpriteName(reward.RewardModelName, true);
            if (objRewardModel != null)
            {
                ObjectPool.DefaultObjectPool.returnObjectToPool(objRewardModel);
            }
            ObjectPool.DefaultObjectPool.GetObjectFromPool(usericondata.PrePath, (gameobject) =>
            {
                objRewardModel = gameobject;
                objRewardModel.SetActive(false);
                objRewardModel.transform.parent = UserIconPrefabPaPa;
                objRewardModel.transform.localPosition = Vector3.zero;
                objRewardModel.transform.localEulerAngles = Vector3.zero;
                objRewardModel.transform.localScale = Vector3.one;
                objRewardModel.SetActive(true);
                ShowItemGobj(gobjUserIcon);
                labSuoYouPinJie.SetActiveEx(false);
            });
        }
        else if (reward.rewardModelType == RewardModelType.Holiday)
        {
            // Holiday and other rewards show only a sprite and a count, and hide the PinJie label.
            sprHolidayIcom.SetSpriteNameEx(reward.RewardModelName);
            labHolidayRewardCount.SetTextEx(reward.reward.rewardCount);
            ShowItemGobj(gobjHoliday);
            labSuoYouPinJie.SetActiveEx(false);
        }
        else
        {
            sprOtherIcom.SetSpriteNameEx(reward.RewardModelName);
            labOtherRewardCount.SetTextEx(reward.reward.rewardCount);
            ShowItemGobj(gobjOtherReward);
            labSuoYouPinJie.SetActiveEx(false);
        }
    }

    /// <summary>
    /// Maps the final character to a slot sprite: 0 gives a1-yifu, 1 a1-shou, 2 a1-kuzi and 3
    /// a1-xiezi. For example, an id ending in 2 shows a1-kuzi on both sprites. Any other ending
    /// leaves the name empty. An empty PartId makes Substring throw, because the start index
    /// becomes -1.
    /// </summary>
    void SetSprEquipmentTpye(string PartId)
    {
        string str = "";
        switch (PartId.Substring(PartId.Length-1))
        {
            case "0":
                str = "a1-yifu";
                break;
            case "1":
                str = "a1-shou";
                break;
            case "2":
                str = "a1-kuzi";
                break;
            case "3":
                str = "a1-xiezi";
                break;
        }
        sprEquipIcon1.SetSpriteNameEx(str);
        sprEquipIcon2.SetSpriteNameEx(str);
    }

    /// <summary>
    /// Activates only the container equal to the argument and deactivates the other four.
    /// </summary>
    void ShowItemGobj(Transform CurNeedShowObj)
    {
        gobjUserIcon.SetActiveEx(CurNeedShowObj.Equals(gobjUserIcon));
        gobjEquip.SetActiveEx(CurNeedShowObj.Equals(gobjEquip));
        gobjHair.SetActiveEx(CurNeedShowObj.Equals(gobjHair));
        gobjOtherReward.SetActiveEx(CurNeedShowObj.Equals(gobjOtherReward));
        gobjHoliday.SetActiveEx(CurNeedShowObj.Equals(gobjHoliday));
    }
}
