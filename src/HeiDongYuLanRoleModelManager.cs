/*
 * Coordinates the three preview models (ShanZhi, ZuoLuo and both together) behind one panel with a
 * PinJie filter, a reward-type filter and a GaiLvUp toggle. The three choices live in bindable
 * properties. Tag clicks are checked against the current model before a property changes, and the
 * handlers added with AddEvent then sync the tag lists, swap the active model and refresh it.
 * InitYuLanManager must run first, since it wires the tag lists, the handlers, the guide event and
 * each model's callback for opening the shared weapon-try window.
 */
using System;
using System.Collections.Generic;
using BrireRel;
using UnityEngine;

public class HeiDongYuLanRoleModelManager : MonoBehaviour
{
    [SerializeField] private HeiDongRewardPinJieTagList pinJieTagParent;
    [SerializeField] private HeiDongRewardRewardTypeTagList rewardTagParent;
    [SerializeField] private HeiDongShanZhiYuLanModel ShanZhiYuLan;
    [SerializeField] private HeiDongZuoLuoYuLanModel ZuoLuoYuLan;
    [SerializeField] private HeiDongBothYuLanModel BothYuLan;

    [SerializeField] private Transform WeaponTryWindowParent;
    
    [SerializeField] private UIWidget gaiLvUpTag;
    [SerializeField] private GameObject gobjShowRewardListBtn;
    [SerializeField] private GameObject gobjWindow;
    [SerializeField] private GameObject gobjNextBtnGuide;

    /// <summary>
    /// Filter state starts with PinJie at SS, the reward tag at null (the combined BothYuLan view)
    /// and GaiLvUp off.
    /// </summary>
    private BindableProperty<ItemPinJie> mOnChoosePinJie = new BindableProperty<ItemPinJie>(true, ItemPinJie.SS);
    private BindableProperty<ItemTag?> mOnChooseRewardTag = new BindableProperty<ItemTag?>(true, null);
    private BindableProperty<bool> isChooseGaiLvUp = new BindableProperty<bool>(true, false);
    HeiDongYuLanLinkedListNode<HeiDongShanZhiYuLanConfig> CurHeiDongShanZhiYuLanConfig;
    HeiDongYuLanLinkedListNode<HeiDongZuoLuoYuLanConfig> CurHeiDongZuoLuoYuLanConfig;

    private HeiDongDataManager dataManager => JinxServiceFactory.SharedJinxServiceFactory().GetHeiDongDataManager();
    private HeiDongYuLanLinkedList<HeiDongShanZhiYuLanConfig> HeiDongShanZhiYuLanConfigs => dataManager.GetHeiDongShanZhiYuLanConfigs();
    private HeiDongYuLanLinkedList<HeiDongZuoLuoYuLanConfig> HeiDongZuoLuoYuLanConfigs => dataManager.GetHeiDongZuoLuoYuLanConfigs();
    private IHeiDongYuLanModel CurChoodeYuLanModel = null;
    private Action mSetAndroidBackBtn;
    private Action mOnClickNextBtnGuide;
    private Action mShowRewardListPage;

    private HieDongWeaponTryWindow WeaponTryWindow;
    /// <summary>
    /// changeBgm is only passed on to the models. The other two callbacks are kept for closing the
    /// try window and for the reward-list button.
    /// </summary>
    public void InitYuLanManager(Action<string, float> changeBgm, Action setAndroidBackBtn, Action showRewardListPage)
    {
        mSetAndroidBackBtn = setAndroidBackBtn;
        mShowRewardListPage = showRewardListPage;
        // All three models and the window are activated here, and OnChangeRewardTag later hides
        // all but the chosen one.
        ShanZhiYuLan.SetActiveEx(true);
        ZuoLuoYuLan.SetActiveEx(true);
        BothYuLan.SetActiveEx(true);
        gobjShowRewardListBtn.SetActiveEx(true);
        gobjWindow.SetActiveEx(true);
        gobjNextBtnGuide.SetActiveEx(false);
        ShanZhiYuLan.InitYuLanModel(changeBgm, ShowWeaponTryWindow);
        ZuoLuoYuLan.InitYuLanModel(changeBgm, ShowWeaponTryWindow);
        BothYuLan.InitYuLanModel(changeBgm, ShowWeaponTryWindow);
        pinJieTagParent.InitTagList(mOnChoosePinJie.Value, OnChoosePinJieTag);
        rewardTagParent.InitTagList(mOnChooseRewardTag.Value, OnChooseRewardTag);
        mOnChooseRewardTag.AddEvent(OnChangeRewardTag);
        mOnChoosePinJie.AddEvent(OnChangePinJieTagBindEvent);
        isChooseGaiLvUp.AddEvent(OnChangChooseGaiLvUpTag);
        // Registered on the static HeiDongDataManager, which is why OnDestroy unregisters the same
        // method.
        HeiDongDataManager.RegisterOnGuideFinishEvent(OnGuideFinishCallback);
    }

    private void OnDestroy()
    {
        HeiDongDataManager.UnregisterOnGuideFinishEvent(OnGuideFinishCallback);
    }

    public void ShowPage(bool show)
    {
        gameObject.SetActive(show);
    }

    private async void ClickNext()
    {
        // mOnClickNextBtnGuide is set only after the preview guide step finishes, so the next
        // click also advances the guide once.
        CurChoodeYuLanModel?.ChangeToNext(OnChangeData);
        mOnClickNextBtnGuide?.Invoke();
    }

    private void ClickPrevious()
    {
        CurChoodeYuLanModel?.ChangeToPrevious(OnChangeData);
    }

    /// <summary>
    /// Keeps the PinJie filter in step with the entry the model moved to.
    /// </summary>
    private void OnChangeData(ItemPinJie pinJie)
    {
        mOnChoosePinJie.Value = pinJie;
    }
    

    public void CloseYuLan()
    {
        CurChoodeYuLanModel?.CloseYuLan();
    }

    private async void ShowWeaponTryWindow(Dictionary<ZBPartType, IPartData> shanZhiParts, ZuoLuoData zuoLuo, string targetName, Action onCloseTryWindow)
    {
        JinxCommonPopup.JuhuaShow();
        // The try window is loaded once under WeaponTryWindowParent and then reused. The loading
        // indicator covers both its creation and equipping the role.
        if (WeaponTryWindow == null)
        {
            WeaponTryWindow = await WeaponTryWindowParent.AddChildEx<HieDongWeaponTryWindow>("PrimitiveObjects/BigEvent/HeiHuZi/@@HeiHuZi-WeaponTry");
            await WeaponTryWindow.InitWeaponTrytWindow();
        }
        await WeaponTryWindow.SetRoleEquip(shanZhiParts, zuoLuo, targetName);
        JinxCommonPopup.JuhuaHide();
        // Closing calls the model's own callback first, then restores this page's Android back
        // handling.
        WeaponTryWindow.ShowWeaponTrytWindow(() =>
        {
            onCloseTryWindow?.Invoke();
            mSetAndroidBackBtn?.Invoke();
        });
    }

    public void OnShowRewardListPage()
    {
        gobjShowRewardListBtn.SetActive(false);
        gobjWindow.SetActive(false);
    }

    public void OnCloseRewardListPage()
    {
        gobjShowRewardListBtn.SetActive(true);
        gobjWindow.SetActive(true);
    }

    private void ShowRewardListPage()
    {
        mShowRewardListPage?.Invoke();
    }

    private void OnChoosePinJieTag(ItemPinJie pinJie)
    {
        // SSS is rejected with an error log and never becomes the filter.
        if (pinJie == ItemPinJie.SSS)
        {
            Debug.LogError("品阶类型配置错误：" + pinJie.ToString());
            return;
        }

        // Clicking the current PinJie again does nothing. A new one is accepted only if the
        // current model has an entry for it in the current GaiLvUp mode; otherwise that model's
        // tips popup is shown and the filter stays.
        if (mOnChoosePinJie.Value != pinJie)
        {
            if (!CurChoodeYuLanModel.CheckHaveGaiLvUpDataByPinJie(pinJie, isChooseGaiLvUp.Value))
            {
                CurChoodeYuLanModel?.ShowNotPinJieTips(isChooseGaiLvUp.Value);
                return;
            }
            mOnChoosePinJie.Value = pinJie;
            CurChoodeYuLanModel?.RefreshData(pinJie, isChooseGaiLvUp.Value);
        }
    }

    private void OnChooseRewardTag(ItemTag rewardTag)
    {
        // Clicking a different tag selects it once the matching model confirms it has data for the
        // current PinJie and GaiLvUp mode. Clicking the selected tag again clears it back to null:
        // Weapon, then Weapon again, returns to the combined BothYuLan view.
        if ((mOnChooseRewardTag.Value == null || mOnChooseRewardTag.Value != rewardTag))
        {
            if (rewardTag == ItemTag.Equipment)
            {
                if (!ShanZhiYuLan.CheckHaveGaiLvUpDataByPinJie(mOnChoosePinJie.Value, isChooseGaiLvUp.Value))
                {
                    ShanZhiYuLan.ShowNotPinJieTips(isChooseGaiLvUp.Value);
                    return;
                }
                mOnChooseRewardTag.Value = rewardTag;
            }
            else if (rewardTag == ItemTag.Weapon)
            {
                if (!ZuoLuoYuLan.CheckHaveGaiLvUpDataByPinJie(mOnChoosePinJie.Value, isChooseGaiLvUp.Value))
                {
                    ZuoLuoYuLan.ShowNotPinJieTips(isChooseGaiLvUp.Value);
                    return;
                }
                mOnChooseRewardTag.Value = rewardTag;
            }
            else
            {
                // Unknown tags only log, and the filter is left as it was.
                Debug.LogError("物品类型配置错误：" + rewardTag.ToString());
            }
        }
        else
        {
            if (!BothYuLan.CheckHaveGaiLvUpDataByPinJie(mOnChoosePinJie.Value, isChooseGaiLvUp.Value))
            {
                ShanZhiYuLan.ShowNotPinJieTips(isChooseGaiLvUp.Value);
                return;
            }
            mOnChooseRewardTag.Value = null;
        }

    }






    private void OnChangePinJieTagBindEvent(ItemPinJie pinJie)
    {
        pinJieTagParent.SetOnChooseTag(pinJie);
    }
    
    private void OnChangeRewardTag(ItemTag? rewardTag)
    {
        // The previous model is closed before all three are hidden, and then the one matching the
        // tag is chosen: null gives BothYuLan, Equipment gives ShanZhiYuLan and Weapon gives
        // ZuoLuoYuLan. Any other value keeps the previous model.
        CurChoodeYuLanModel?.CloseYuLan();
        ShanZhiYuLan.SetActiveEx(false);
        ZuoLuoYuLan.SetActiveEx(false);
        BothYuLan.SetActiveEx(false);
        if (rewardTag == null)
        {
            CurChoodeYuLanModel = BothYuLan;
        }
        else if (rewardTag == ItemTag.Equipment)
        {
            CurChoodeYuLanModel = ShanZhiYuLan;
        }
        else if(rewardTag == ItemTag.Weapon)
        {
            CurChoodeYuLanModel = ZuoLuoYuLan;
        }
        rewardTagParent.SetOnChooseTag(rewardTag);
        if (CurChoodeYuLanModel != null)
        {
            var newGaiLv = isChooseGaiLvUp.Value;
            // With GaiLvUp on, the new model may move the PinJie to one it has GaiLvUp data for.
            // If it has none, GaiLvUp is switched off with a tip instead.
            if (newGaiLv)
            {
                if (CurChoodeYuLanModel.TryOpenGaiLvUpYuLan(out var pinJie))
                {
                    mOnChoosePinJie.Value = pinJie;
                    pinJieTagParent.SetOnChooseTag(pinJie);
                }
                else
                {
                    CurChoodeYuLanModel.ShowNotGaiLvUpTips();
                    newGaiLv = false;
                }
            }
            isChooseGaiLvUp.Value = newGaiLv;
            // The refresh uses the possibly updated PinJie and mode before the model is shown.
            CurChoodeYuLanModel.RefreshData(mOnChoosePinJie.Value, newGaiLv);
            CurChoodeYuLanModel.ShowYuLan();
        }
    }

    private void OnChangChooseGaiLvUpTag(bool choose)
    {
        // Selected shows at alpha 255 and unselected at 124, roughly half.
        gaiLvUpTag.SetAlphaEx(choose ? 255 : 124);
    }

    private void OnClickGaiLvUpTag()
    {
        if (CurChoodeYuLanModel != null)
        {
            // Same check as in OnChangeRewardTag but on the same model, flipping the flag. Turning
            // GaiLvUp off needs no check.
            var newGaiLv = !isChooseGaiLvUp.Value;
            if (newGaiLv)
            {
                if (CurChoodeYuLanModel.TryOpenGaiLvUpYuLan(out var pinJie))
                {
                    mOnChoosePinJie.Value = pinJie;
                    pinJieTagParent.SetOnChooseTag(pinJie);
                }
                else
                {
                    CurChoodeYuLanModel.ShowNotGaiLvUpTips();
                    newGaiLv = false;
                }
            }
            isChooseGaiLvUp.Value = newGaiLv;
            CurChoodeYuLanModel.RefreshData(mOnChoosePinJie.Value, newGaiLv);
        }
    }
    
    private void OnGuideFinishCallback(HeiDongGuideStep step)
    {
        // Only the preview guide step arms the next-button guide; other steps are ignored.
        if (step == HeiDongGuideStep.YuLanGuide)
        {
            gobjNextBtnGuide.SetActive(true);
            mOnClickNextBtnGuide = OnClickGuide;
        }
    }

    private void OnClickGuide()
    {
        gobjNextBtnGuide.SetActive(false);
        // Cleared after one use, so later ClickNext calls stop advancing the guide.
        dataManager.TrySetToNextGuide();
        mOnClickNextBtnGuide = null;
    }
}
