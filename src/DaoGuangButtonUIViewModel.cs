/*
 * Drives one selectable button per ZuoLuoDaoGuangConfig. It shows the button's localized name and
 * a new-item flag. A static registry of live buttons lets choosing one clear the chosen state on
 * the others. A click on an unchosen button marks it chosen and fires the preview callback. It
 * then fires the equip callback only for the null config, or when the stored ownership record read
 * through FaLaoHuHang matches this id for the current user.
 */
using System;
using System.Collections.Generic;

using UnityEngine;
using BrireRel;
using Core;

[RequireComponent(typeof(DaoGuangButtonUIView))]
public class DaoGuangButtonUIViewModel : ZBChooseButtonUIViewModel<DaoGuangButtonUIView, ZuoLuoDaoGuangConfig>
{


    protected override void Awake()
    {
        // Registering here is what lets SetOnChoose on any other live button reach this one.
        btnList.Add(this);
        base.Awake();
    }


    private void OnDestroy()
    {
        btnList.Remove(this);
    }


    /// <summary>
    /// Shared by all instances; membership follows Awake and OnDestroy.
    /// </summary>
    static List<DaoGuangButtonUIViewModel> btnList = new List<DaoGuangButtonUIViewModel>();

    ZuoLuoManager zuoLuoDataService
    {
        get
        {
            return JinxServiceFactory.SharedJinxServiceFactory().GetZuoLuoDataService();
        }
    }

    public override void AutoRefreshData()
    {

        base.AutoRefreshData();
        // A null config, the default entry, is never shown as new.
        mIsNew.Value = curConfig != null && zuoLuoDataService.GetIsNewDaoGuang(curConfig.DaoGuangId);
    }

    public override void InitChooseButton(ZuoLuoDaoGuangConfig config, bool isChoose, Action<ZuoLuoDaoGuangConfig> changeYuLan, Action<ZuoLuoDaoGuangConfig> changCurEquip)
    {


        base.InitChooseButton(config, isChoose, changeYuLan, changCurEquip);
        // A null config gets the literal DaoGuang_Default; otherwise the goods service supplies
        // the localized name for DaoGuangId.
        mUIView.SetBtnName(config == null ? "DaoGuang_Default" : SingleTon<GoodsConfigService>.ShareSingleTon.GetGoodsInfo(config.DaoGuangId).localizedName);
    }

    protected override void OnClickChooseBtn()
    {
        if (!mOnChoose.Value)
        {
            // Choosing and previewing happen before every check below, so the button stays chosen
            // even when equipping is skipped.
            SetOnChoose();
            mChangeZiTai?.Invoke(curConfig);


            string userId = JinxServiceFactory.SharedJinxServiceFactory().GetJinxUserInfoService().GetJinxUserId();

            // With an empty or "-1" user id the method stops after the preview and never equips.
            if (string.IsNullOrEmpty(userId) || "-1".Equals(userId))//代码不谨慎
            {
                Debug.LogError("代码错误UDERID为空无法加密");
                return;
            }
            // The default entry is equipped without any ownership lookup.
            if (curConfig == null)
            {
              
                mChangCurEquip?.Invoke(curConfig);
                return;
            }
            string daoguangId = curConfig.DaoGuangId;
            string userFaLao = FaLaoHuHang.JiaFaLao(daoguangId + userId);

            // The stored value goes through JieFaLaoZi, every occurrence of the user id is
            // removed, and the rest must equal the id. For example, id "7" with user "42" passes
            // when the value reads "742". On a mismatch nothing further happens.
            if (FaLaoHuHang.JieFaLaoZi(zuoLuoDataService.GetIsOwnDaoGuang(userFaLao)).Replace( userId,"").Equals( daoguangId))
            {
       
                mIsNew.Value = false;
                zuoLuoDataService.SetIsNewDaoGuang(daoguangId, false);
                //成功设置
                mChangCurEquip?.Invoke(curConfig);
            }
        }



    }

    protected override void SetOnChoose()
    {
        base.SetOnChoose();
        // Clears mOnChoose on every registered button except this one, so at most this button
        // stays chosen.
        for (int i = 0; i < btnList.Count; i++)
        {
            if (!btnList[i].Equals(this))
            {
                btnList[i].mOnChoose.Value = false;
            }
        }
    }
}
