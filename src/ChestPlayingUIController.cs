/*
 * Drives the chest-opening screen: an outside controller calls its public methods to show or hide
 * the serialized scene objects, set label text and sprites, and adjust the result model, and this
 * view keeps no display logic of its own. The two button actions are not handled here. The caller
 * registers a handler for each, and the private wrappers forward the click to it. Several optional
 * labels hide their whole container when given null or empty text, so callers can clear a section
 * by passing an empty string. Counts are formatted with the culture held in
 * JinxServerTimeServiceImpl.cultureInfo.
 */
using System;
using DG.Tweening;
using LitJson;
using Newtonsoft.Json;
using BrireRel;
using UnityEngine;

public class ChestPlayingUIController : ViewBase
{
    [SerializeField] private GameObject openChestButton;//开启宝箱按钮
    [SerializeField] private GameObject resultInfo;//开箱结果
    [SerializeField] private GameObject kaixiangtexiao;
    [SerializeField] private GameObject bianchengzuanshi;
    [SerializeField] private GameObject chestModel;
    [SerializeField] private GameObject isNew;
    [SerializeField] private GameObject JieSuoDetail;
    [SerializeField] private GameObject WeaponDetail;
    [SerializeField] private GameObject normalItem;
    [SerializeField] private GameObject LianKaiJiShu;
    [SerializeField] private GameObject UnlockJiShuGobj;
    [SerializeField] private GameObject ChestCountObj;
    [SerializeField] private GameObject TryGobj;
    [SerializeField] private UILabel goodsName;
    [SerializeField] private UILabel tapToOpenLabel;
    [SerializeField] private UILabel LianKaiJiShuLab;
    [SerializeField] private UILabel UnlockJiShuLab;
    [SerializeField] private UILabel ChestCountLab;
    [SerializeField] private UILabel ScMultiLab;
    [SerializeField] private UILabel ATKLab;
    [SerializeField] private UILabel UnlockCount;
    [SerializeField] private UILabel UnlockItemLab;
    [SerializeField] private UILabel GiftCount;
    [SerializeField] private UILabel GiftDetailLab;
    [SerializeField] private UISprite UnlockItemIcon;
    [SerializeField] private UILabel PinJieLab;
    [SerializeField] private ChestModelRotationController resultModel;
    [SerializeField] private Transform weaponModel;//武器图标
    [SerializeField] private Transform equipModel;//装备图标
    [SerializeField] private UISprite sprPartType;
    
    /// <summary>
    /// Holds a single handler for the open-chest action. SetClickOpenChestBtnCallBack replaces any
    /// earlier one instead of adding to it, and OpenTreasureChest does nothing while it is null.
    /// </summary>
    private Action OnOpenTreasureChest;
    /// <summary>
    /// Same pattern as OnOpenTreasureChest: SetContinueOpenTreasureChest replaces this one handler
    /// and ContinueOpenTreasureChest invokes it, doing nothing while it is null.
    /// </summary>
    private Action OnContinueOpenTreasureChest;
    
    #region 显示隐藏
    public void ShowOpenChestButton(bool show)
    {
        openChestButton.SetActiveEx(show);
    }
    
    /// <summary>
    /// Passing null clears the registered handler, so later clicks are ignored until a new one is
    /// set.
    /// </summary>
    public void SetClickOpenChestBtnCallBack(Action ClickOpenChestBtn)
    {
        OnOpenTreasureChest = ClickOpenChestBtn;
    }
    
    public void SetContinueOpenTreasureChest(Action ContinueOpenTreasureChest)
    {
        OnContinueOpenTreasureChest = ContinueOpenTreasureChest;
    }
    
    private void OpenTreasureChest()
    {
        OnOpenTreasureChest?.Invoke();
    }

    private void ContinueOpenTreasureChest()
    {
        OnContinueOpenTreasureChest?.Invoke();
    }
    
    public void ShowResultModel(bool show)
    {
        resultModel.SetActiveEx(show);
    }
    public void SetResultModelSpeed(float speed)
    {
        resultModel.speed = speed;
    }
    public void ResetResultModel()
    {
        resultModel.Reset();
    }
    public void SetResultModelIsIcon(bool statu)
    {
        resultModel.isIcon = statu;
    }
    public Transform GetResultModel()
    {
        return resultModel.transform;
    }
    public Transform GetWeaponModel()
    {
        return weaponModel;
    }
    public Transform GetEquipModel()
    {
        return equipModel;
    }
    public void ShowResultInfo(bool show)
    {
        resultInfo.SetActiveEx(show);
    }
    public void ShowKaiXiangTeXiao(bool show)
    {
        kaixiangtexiao.SetActiveEx(show);
    }
    public void ShowBianChengZuanShi(bool show)
    {
        bianchengzuanshi.SetActiveEx(show);
    }
    public void ShowChestModel(bool show)
    {
        chestModel.SetActiveEx(show);
    }
    public GameObject GetChestModel()
    {
        return chestModel;
    }
    public void ShowIsNew(bool show)
    {
        isNew.SetActiveEx(show);
    }
    public void ShowJieSuoDetail(bool show)
    {
        JieSuoDetail.SetActiveEx(show);
    }
    public void SetGoodsName(string text)
    {
        goodsName.SetTextEx(text);
    }
    public void ShowWeaponDetail(bool show)
    {
        WeaponDetail.SetActiveEx(show);
    }
    public void ShowNormalItem(bool show)
    {
        normalItem.SetActiveEx(show);
    }

    /// <summary>
    /// Null or empty text hides the whole LianKaiJiShu container rather than showing a blank label.
    /// Otherwise the text is written before the container is activated, so it becomes visible
    /// already holding the new value.
    /// </summary>
    public void SetLianKaiJiShu(string text)
    {
        if (string.IsNullOrEmpty(text))
        {
            LianKaiJiShu.SetActiveEx(false);
            return;
        }
        LianKaiJiShuLab.SetTextEx(text);
        LianKaiJiShu.SetActiveEx(true);
    }
    
    /// <summary>
    /// Same rule as SetLianKaiJiShu, applied to UnlockJiShuGobj and its label.
    /// </summary>
    public void SetUnlockJiShu(string text)
    {
        if (string.IsNullOrEmpty(text))
        {
            UnlockJiShuGobj.SetActiveEx(false);
            return;
        }
        UnlockJiShuLab.SetTextEx(text);
        UnlockJiShuGobj.SetActiveEx(true);
    }

    /// <summary>
    /// Same rule as SetLianKaiJiShu, applied to ChestCountObj and its label.
    /// </summary>
    public void SetChestCountLab(string text)
    {
        if (string.IsNullOrEmpty(text))
        {
            ChestCountObj.SetActiveEx(false);
            return;
        }
        ChestCountLab.SetTextEx(text);
        ChestCountObj.SetActiveEx(true);
    }

    /// <summary>
    /// Unlike the setters above, this writes the text as given and never hides GiftCount, so an
    /// empty string leaves the label visible but blank.
    /// </summary>
    public void SetGiftCount(string text)
    {
        GiftCount.SetTextEx(text);
    }
    
    public void SetGiftDetailLab(string text)
    {
        
        GiftDetailLab.SetTextEx(text);
    }

    public void ShowTryGobj(bool show)
    {
        TryGobj.SetActiveEx(show);
    }
    public void SetTapToOpenLabel(string text)
    {
        tapToOpenLabel.SetTextEx(text);
    }
    public void SetScMultiLab(string text)
    {
        ScMultiLab.SetTextEx(text);
    }
    public void SetATKLab(string text)
    {
        ATKLab.SetTextEx(text);
    }

    public void SetUnlockItemIcon(string spriteName)
    {
        UnlockItemIcon.SetSpriteNameEx(spriteName);
    }

    /// <summary>
    /// Picks the format by size. Values above 10 use the "#,#" pattern with the shared culture, so
    /// 1500 becomes "1,500" under a culture that groups with commas, while 11 stays "11". Exactly 0
    /// blanks the label. Values from 1 to 10 and any negative value use plain ToString, so -3 shows
    /// as "-3".
    /// </summary>
    public void SetUnlcokCount(int unlockneedcount)
    {
        string txt;
        if (unlockneedcount > 10)
        {
            txt = unlockneedcount.ToString("#,#", JinxServerTimeServiceImpl.cultureInfo);
        }
        else if (unlockneedcount == 0)
        {
            txt = "";
        }
        else
        {
            txt = unlockneedcount.ToString();
        }
        UnlockCount.SetTextEx(txt);
    }

    public void SetUnlockItemLab(string text)
    {
        UnlockItemLab.SetTextEx(text);
    }

    /// <summary>
    /// The label's text comes from the SetPinJieLabel extension, with PinJieLab as its target.
    /// </summary>
    public void SetPinJie(ItemPinJie PinJie)
    {
        PinJieLab.SetPinJieLabel(PinJie); 
    }
    #endregion
    #region 私有方法

    private void CheckCountStyle(UILabel M_UILabel, int value)
    {
        string s;
        if (value >= 1000000)
        {
            s = (value / 1000000) + "M";
        }
        else if (value < 1000000 && value >= 10000)
        {
            s = (value / 1000) + "K";
        }
        else if (value < 10000 && value >= 1000)
        {
            s = value.ToString("#,#",(JinxServerTimeServiceImpl.cultureInfo));
        }
        else
        {
            s = value.ToString();
        }
        M_UILabel.SetTextEx(s);
    }

    /// <summary>
    /// The sprite name is assigned even when icon is null or empty. Visibility then depends only on
    /// icon, so an empty name hides the sprite rather than leaving a blank or stale image visible.
    /// </summary>
    public void SetGoodsTypeIcon(string icon, AtlasTypes temp)
    {
        sprPartType.spriteName_UIAtlas(icon, temp);
        // This runs after the assignment, so a hidden sprite still carries the last name passed
        // in; it reappears with that name if the same object is later shown by other code.
        sprPartType.SetActiveEx(!string.IsNullOrEmpty(icon));
    }
    #endregion
}
