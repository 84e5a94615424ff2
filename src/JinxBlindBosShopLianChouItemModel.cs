/*
 * Shows one reward slot in a row of multi-draw results. SetItem picks from the first letter of the
 * reward type whether to load a part model, load a weapon model or show a 2D icon, and it releases
 * any model the slot already holds first. Loaded models are parented under a view container,
 * posed, and moved to layer 8, with their old layer kept so it can be restored before the model
 * goes back to the pool. ShowPaPa is switched off before the view shows and switched on by
 * ZhanShi, and two sounds play once the view is shown.
 */
using System;
using BrireRel;
using UnityEngine;

/// <summary>
/// 余额宝下方连抽物品栏的item
/// </summary>
public class JinxBlindBosShopLianChouItemModel: ViewModeBase<JinxBlindBosShopLianChouItem>
{
    /// <summary>
    /// The pooled model this slot currently holds, or null. The pool callbacks assign it, and
    /// SetItem returns it to the pool before loading another.
    /// </summary>
    private GameObject Model;
    /// <summary>
    /// The layer the model had before it was moved to layer 8. A value of -1 means there is nothing
    /// to restore.
    /// </summary>
    private int BeforeLayer = -1;
    protected override void OnInite()
    {
    }

    /// <summary>
    /// Resolved through the service factory on every access rather than cached.
    /// </summary>
    private AudioService mAudioService
    {
        get
        {
            return JinxServiceFactory.SharedJinxServiceFactory().GetAudioService();
        }
    }

    /// <summary>
    /// 显示信息
    /// </summary>
    /// <param name="rewardData"></param>
    public void SetItem(JinxBlindBosShopQuickItemData rewardData)
    {
        // Looks up part data using the full reward type string and takes its prefab from the pool.
        // Hair parts get a fixed pose under the hair parent. Other parts go under the equip parent
        // and use the part's Locate pose when it is present, or a fallback pose when it is not.
        void ShowEquip()
        {
            IPartData equip = JinxServiceFactory.SharedJinxServiceFactory().GetShanZhiDataService()
                .GetPartDataByPartId(rewardData.reward.rewardType);

            ObjectPool.DefaultObjectPool.GetObjectFromPool(equip.PartPrefabPath, (gameobject => {
                Model = gameobject;
                if (Model == null)
                {
                    Debug.LogError("没有这个模型啊===="+equip.PartPrefabPath);
                    return;
                }

                if (equip.PartType == ZBPartType.FaXing)
                {
                    Model.transform.parent = mUIView.GetHairParent();
                    Model.transform.localPosition = new Vector3(0, 0, -30);
                    Model.transform.localEulerAngles = new Vector3(0, 30, 0);
                    Model.transform.localScale = Vector3.one * 3;
                }
                else
                {
                    Model.transform.parent = mUIView.GetEquipParent();
                    if (equip.Locate!=null)
                    {
                        Model.transform.localPosition = equip.Locate.IconPocation;
                        Model.transform.localEulerAngles = equip.Locate.IconAngles;
                        Model.transform.localScale = equip.Locate.IconScale;
                    }
                    else
                    {
                        Model.transform.localPosition = new Vector3(0, 0, -30);
                        Model.transform.localEulerAngles = new Vector3(-73, -180, 33);
                        Model.transform.localScale = Vector3.one * 300;
                    }
                }
                // The old layer is recorded before the switch so that SetItem can restore it
                // before pooling the object.
                BeforeLayer = Model.layer;
                Model.SetLayerEx(8);
            }));
        }

        void ShowWeapon()
        {
            // Weapon ids drop the first character of the reward type and parse the rest, so "w12"
            // becomes 12. A remainder that is not numeric makes int.Parse throw a FormatException.
            ZuoLuoData weapon =
                JinxServiceFactory.SharedJinxServiceFactory().GetZuoLuoDataService().GetZuoLuoData(int.Parse(rewardData.reward.rewardType.Substring(1)));
            
            ObjectPool.DefaultObjectPool.GetWeaponFromPool(weapon.PartPrefabPath, (gameobject => {
                Model = gameobject;
                if (Model == null)
                {
                    Debug.LogError("没有这个模型啊===="+weapon.PartPrefabPath);
                    return;
                }
                Model.transform.parent = mUIView.GetWaponParent();
                if (weapon.Locate!=null)
                {
                    Model.transform.localPosition = weapon.Locate.IconPocation;
                    Model.transform.localScale = weapon.Locate.IconScale;
                    Model.transform.localEulerAngles = weapon.Locate.IconAngles;
                }
                else
                {
                    Model.transform.localPosition = new Vector3(-9, -17, 0);
                    Model.transform.localEulerAngles = new Vector3(-67, 90,90);
                    Model.transform.localScale = new Vector3(80,80,80);
                }
                BeforeLayer = Model.layer;
                BrireRel.UIViewEx.SetLayerEx(Model, 8);
            }));
        }

        // Releases the previous item's model: its layer is restored, it is returned to the pool,
        // and both fields are reset so a reused slot does not keep the old model.
        if (Model!=null)
        {
            if (BeforeLayer >= 0)
            {
                Model.SetLayerEx(BeforeLayer);
            }
            ObjectPool.DefaultObjectPool.returnObjectToPool(Model);
            Model = null;
            BeforeLayer = -1;
        }

        // An "e" or "h" type loads a part model under the equip or hair parent, and a "w" type
        // loads a weapon. Each of these clears the icon sprite. Any other type shows only an icon
        // taken from the goods config.
        if (rewardData.reward.rewardType.StartsWith("e"))
        {
            ShowEquip();
            mUIView.GetEquipParent().SetActiveEx(true);
            mUIView.GetHairParent().SetActiveEx(false);
            mUIView.GetWaponParent().SetActiveEx(false);
            mUIView.SetIconSprite(null);
            mUIView.SetBgColor(true);
        }
        else if (rewardData.reward.rewardType.StartsWith("h"))
        {
            ShowEquip();
            mUIView.GetEquipParent().SetActiveEx(false);
            mUIView.GetHairParent().SetActiveEx(true);
            mUIView.GetWaponParent().SetActiveEx(false);
            mUIView.SetIconSprite(null);
            mUIView.SetBgColor(true);
        }
        else if (rewardData.reward.rewardType.StartsWith("w"))
        {
            ShowWeapon();
            mUIView.GetEquipParent().SetActiveEx(false);
            mUIView.GetHairParent().SetActiveEx(false);
            mUIView.GetWaponParent().SetActiveEx(true);
            mUIView.SetIconSprite(null);
            mUIView.SetBgColor(true);
        }
        else
        {
            mUIView.GetEquipParent().SetActiveEx(false);
            mUIView.GetHairParent().SetActiveEx(false);
            mUIView.GetWaponParent().SetActiveEx(false);
            GoodsInfo goodsInfo = SingleTon<GoodsConfigService>.ShareSingleTon.GetGoodsInfo(rewardData.reward.rewardType);
            bool isHair = rewardData.reward.rewardType.StartsWith("h");
            mUIView.SetIconSprite(goodsInfo, isHair);
            // In this branch the background flag is true for types starting with "a".
            mUIView.SetBgColor(isHair || rewardData.reward.rewardType.StartsWith("a"));
        }
        // The count and the new tag are set in every branch.
        mUIView.SetRewardCount(rewardData.reward.rewardCount);
        mUIView.ShowNewTag(rewardData.NeedShowNew);
    }

    public void ZhanShi()
    {
        mUIView.ShowPaPa(true);
    }

    protected override void OnReadyShowView()
    {
        // ShowPaPa is turned off before the base class shows the view, so it stays hidden until
        // ZhanShi is called.
        mUIView.ShowPaPa(false);
        base.OnReadyShowView();
    }

    protected override void OnAfterShowView()
    {
        base.OnAfterShowView();
        // Both sound effects play after the base show has finished, at volumes 0.5 and 1.
        mAudioService.PlayYinXiao("JokerBomb", 0.5f);
        mAudioService.PlayYinXiao("SFX_ICON_Unlock", 1f);
    }
}
