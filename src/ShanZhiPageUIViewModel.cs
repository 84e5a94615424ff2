using DG.Tweening;
using Newtonsoft.Json;
using BrireRel;
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(ShanZhiPageUIView))]
public class ShanZhiPageUIViewModel : ZBPageUIViewModelBase<ShanZhiPageUIView>
{
    [SerializeField] private ZBListController ZBList;
    [SerializeField] private ZBListController ZBOpenList;
    [SerializeField] private ZBPartListController ZBPartList;
    [SerializeField] private ZBPartListController ZBPartOpenList;
    [SerializeField] private Transform equipmentDetailPageParent;
    [SerializeField] private ZBCJXQUIView ciTiaoDetail;
    [SerializeField] private ZBMiaoSuWindow MiaoShuWindow;
    [SerializeField] private Transform XiaoDaoHang;
    [SerializeField] private ShanZhiPartJiShuUIViewModel JiShuVM;
    private enum ListType {
        TaoZ, FX, YF, ST, KZ, XZ
    }
    private BindableProperty<ListType> listType = new BindableProperty<ListType>(true,ListType.TaoZ);
    ZBDetailUIViewModel equipmentDetailPage;
    private Dictionary<ZBPartType, IPartData> onChooseParts = new Dictionary<ZBPartType, IPartData>();
    private Dictionary<ZBPartType, IPartData> PartDatas = new Dictionary<ZBPartType, IPartData>();
    ZBList CurChooseList;
    IPartData curDetailPart;
    ShanZhiData curDetailZBTZ;
    bool isTweeningList;
    BindableProperty<bool> NeedShowHairRedPoint = new BindableProperty<bool>(true, false);
    BindableProperty<bool> NeedShowTopRedPoint = new BindableProperty<bool>(true, false);
    BindableProperty<bool> NeedShowHandsRedPoint = new BindableProperty<bool>(true, false);
    BindableProperty<bool> NeedShowBottomRedPoint = new BindableProperty<bool>(true, false);
    BindableProperty<bool> NeedShowShoseRedPoint = new BindableProperty<bool>(true, false);
    BindableProperty<bool> mCanControlSpecailBone = new BindableProperty<bool>(true, false);
    BindableProperty<bool> mCanControlSiWa = new BindableProperty<bool>(true, false);

    RenWuJianTingManager mRenWuJianTingManager => JinxServiceFactory.SharedJinxServiceFactory().GetCurRenWuJianTingManager();
    public Action onClickHairTag;


    public void SetRoleModelToEquipmentPage(GameObject roleModel, BraControllerButton braController) {
        roleModel.transform.parent = mUIView.GetModelPoint();
        roleModel.transform.localPosition = Vector3.zero;
        roleModel.transform.localEulerAngles = Vector3.zero;
        roleModel.transform.localScale = Vector3.one;
        braController.SetParent(mUIView.GetBraButtonParent());
        mUIView.ShowShiChuan(false);
    }

    public void SetRoleModelToEquipmentPageShiChuan(GameObject roleModel, BraControllerButton braController) {
        roleModel.transform.parent = mUIView.GetJinxShiChuanModelPoint();
        roleModel.transform.localPosition = Vector3.zero;
        roleModel.transform.localEulerAngles = Vector3.zero;
        roleModel.transform.localScale = Vector3.one;
        braController.SetParent(mUIView.GetShiChuanBraButtonParent());
        mUIView.ShowShiChuan(true);
    }
    protected override void OnInite() {
        base.OnInite();
        StartCoroutine("DelayInit");
    }

    private IEnumerator DelayInit() {
        ShanZhiManager.RegisterTotalPartCountEvent(mUIView.SetOwnCount);
        NeedShowHairRedPoint.AddEvent(mUIView.ShowHairRedPoint);
        NeedShowTopRedPoint.AddEvent(mUIView.ShowTopRedPoint);
        NeedShowHandsRedPoint.AddEvent(mUIView.ShowHandsRedPoint);
        NeedShowBottomRedPoint.AddEvent(mUIView.ShowBottomRedPoint);
        NeedShowShoseRedPoint.AddEvent(mUIView.ShowShoseRedPoint);
        mCanControlSpecailBone.AddEvent(mUIView.ShowSpecialBoneBtn);
        mCanControlSiWa.AddEvent(mUIView.ShowSiWaBtn);
        listType.AddEvent(OnChangeListType, -1, false);
        yield return null;
        if (ZBOpenList) {
            ZBOpenList.InitList();
            yield return null;
            ZBOpenList.SetOnClickPartItem(OnClickShanZhiPartItem);
            ZBOpenList.CheckOnChooseCallBack = CheckItemOnChoose;
            ZBOpenList.CheckOnEquipedCallBack = CheckItemOnEquiped;
        }
        if (ZBPartOpenList) {
            ZBPartOpenList.InitList();
            yield return null;
            ZBPartOpenList.SetOnClickPartItem(OnClickShanZhiPartItem);
            ZBPartOpenList.CheckOnChooseCallBack = CheckItemOnChoose;
            ZBPartOpenList.CheckOnEquipedCallBack = CheckItemOnEquiped;
        }

        if (isPad) {
            ZBList?.DoHide();
            ZBPartList?.DoHide();
            CurChooseList = ZBOpenList;
        } else{
            if (ZBList) {
                ZBList.InitList();
                yield return null;
                ZBList.SetOnClickPartItem(OnClickShanZhiPartItem);
                ZBList.CheckOnChooseCallBack = CheckItemOnChoose;
                ZBList.CheckOnEquipedCallBack = CheckItemOnEquiped;
            }
            if (ZBPartList) {
                ZBPartList.InitList();
                yield return null;
                ZBPartList.SetOnClickPartItem(OnClickShanZhiPartItem);
                ZBPartList.CheckOnChooseCallBack = CheckItemOnChoose;
                ZBPartList.CheckOnEquipedCallBack = CheckItemOnEquiped;
            }
            CurChooseList = ZBList;
        }
        CurChooseList.MyTransform.localPosition = Vector3.zero;
        CurChooseList.SetIsShowing(true);
        mUIView.SetOnChooseHair(false);
        mUIView.SetOnChooseTop(false);
        mUIView.SetOnChooseHands(false);
        mUIView.SetOnChooseBottom(false);
        mUIView.SetOnChooseShose(false);

#if UNITY_IOS
        ZBCJXQUIView ciTiaoDetailPage = ciTiaoDetail.GetComponent<ZBCJXQUIView>();
        ciTiaoDetailPage.SetIOS();
#endif

        ciTiaoDetail.DoHide();
        MiaoShuWindow.DoHide();

        JiShuVM.InitShanZhiPartJiShu();
    }

    public void InitShanZhiPage() {
        onChooseParts = mShanZhiManager.GetDefaultEquipmentParts().ToDictionaryEx(x => x.Key, x => x.Value);
        RefreshConControlValue();
    }

    protected override void OnDestroy() {
        base.OnDestroy();
        try
        {
            ShanZhiManager.UnregisterTotalPartCountEvent(mUIView.SetOwnCount);
        }
        catch (Exception e)
        { }
    }

    public void LoadItemModel() {
        ZBOpenList?.LoadItemModel();
        ZBPartOpenList?.LoadItemModel();
        if (!isPad) {
            ZBList?.LoadItemModel();
            ZBPartList?.LoadItemModel();
        }
    }

    public void RecycleItemModel() {
        ZBOpenList?.RecycleItemModel();
        ZBPartOpenList?.RecycleItemModel();
        if (!isPad) {
            ZBList?.RecycleItemModel();
            ZBPartList?.RecycleItemModel();
        }
    }

    protected async override void OnAfterShowView() {
        base.OnAfterShowView();

        if (!equipmentDetailPage) {
            equipmentDetailPage = await equipmentDetailPageParent.AddChildEx<ZBDetailUIViewModel>("UI/ShanZhi/ShanZhiItemDetail-LinShi");            
            equipmentDetailPage.Inite();
            equipmentDetailPage.onCloseWindow = OnHideDetailPage;

            equipmentDetailPage.onShowWindow = OnShowDetailWindow;
            equipmentDetailPage.OnShowCiTiaoDetail = ShowCiTiaoDetail;
            equipmentDetailPage.OnShowIntorWindow = ShowIntorWindow;

            equipmentDetailPage.OnShowTryModel = ShowTryModel;
            equipmentDetailPage.OnClickGetItButton = OnClickGetIt;
            equipmentDetailPage.OnClickHeChengButton = OnClickHeCheng;
            equipmentDetailPage.OnClickShengXingButton = OnClickShengXing;
            equipmentDetailPage.OnClickEquipAll = ClickEquipAll;
            equipmentDetailPage.OnClickShowSpecailBone = OnClickShowSpecailBone;
            equipmentDetailPage.OnClickShowSiWa = OnClickShowSiWa;
            equipmentDetailPage.OnClickUploadImageButton = OnClickUploadImage;
            equipmentDetailPage.OnClickRefreshImageButton = OnClickRefreshImage;
            
            equipmentDetailPage.HideView();
        }
    }

    public void RefreshList(){
        ZBOpenList?.RefreshListNotChangeData();
        ZBPartOpenList?.RefreshListNotChangeData();
        if (!isPad) {
            ZBList?.RefreshListNotChangeData();
            ZBPartList?.RefreshListNotChangeData();
        }
        CurChooseList?.RefreshListNotChangeData();
        ((IZBListBase)CurChooseList)?.ResetPanel(0, null);
    }

    public void RefreshWrapIndex() {
        ZBOpenList?.RefreshWrapIndex();
        ZBPartOpenList?.RefreshWrapIndex();
        if (!isPad) {
            ZBList?.RefreshWrapIndex();
            ZBPartList?.RefreshWrapIndex();
        }
    }

    public void SortDataList() {
        SortDataList(listType.Value);
    }

    private void SortDataList(ListType type) {
        switch (type){
            case ListType.TaoZ:mShanZhiManager.SortUiList();break;
            case ListType.FX: mShanZhiManager.SortUiListByShanZhiType(ZBPartType.FaXing); break;
            case ListType.YF: mShanZhiManager.SortUiListByShanZhiType(ZBPartType.YiFu); break;
            case ListType.ST: mShanZhiManager.SortUiListByShanZhiType(ZBPartType.ShouTao); break;
            case ListType.KZ: mShanZhiManager.SortUiListByShanZhiType(ZBPartType.KuZi); break;
            case ListType.XZ: mShanZhiManager.SortUiListByShanZhiType(ZBPartType.XieZi); break;
        }
    }

    public void OnHidePage() {
        isTweeningList = false;
        if (IsShowingDetail) {
            equipmentDetailPage.RealCloseWindow(false);
        }
        if (!isPad) {
            ChangeOpenList(false, false, () => { listType.Value = ListType.TaoZ; });
        }
    }

    public void CheckChooseTypeRedPoint() {
        NeedShowHairRedPoint.Value = JinxServiceFactory.SharedJinxServiceFactory().GetGameStatisticsService().NeedShowHairRedPoint() || mShanZhiManager.HaveNewQiaoBa;
        NeedShowTopRedPoint.Value = mShanZhiManager.HaveNewTop;
        NeedShowHandsRedPoint.Value = mShanZhiManager.HaveNewHands;
        NeedShowBottomRedPoint.Value = mShanZhiManager.HaveNewBottom;
        NeedShowShoseRedPoint.Value = mShanZhiManager.HaveNewShose;
    }

    public void ShowModelPoint(bool show) {
        mUIView.GetModelPoint().SetActiveEx(show);
    }
    private void OnShowDetailWindow() {
        if (!IsShowingDetail) {
            IsShowingDetail = true;
            JinxServiceFactory.SharedJinxServiceFactory().GetAudioService().PlaytAudio("KejiTaskIn", 0.6f, true);
            if (isOpenList && !isPad) {
                mUIView.TweenModelToDetail(true);
            }
        }
    }

    private void OnHideDetailPage() {
        RefreshDefShanZhiToChoose();
        myManager.roleModelManager.RefreshJinxModel(null);
        curDetailPart = null;
        curDetailZBTZ = null;
        PartDatas.Clear();
        if (IsShowingDetail) {
            IsShowingDetail = false;
            JinxServiceFactory.SharedJinxServiceFactory().GetAudioService().PlaytAudio("KejiTaskIn", 0.6f, true);
            if (isOpenList && !isPad) {
                mUIView.TweenModelToDetail(false);
            }
        }
    }

    private void OnChangeListType(ListType type) {
        isTweeningList = true;
        SortDataList(type);
        float moveOutX = isOpenList ? 500 : 300;
        float moveInStarX = isOpenList ? 500 : 300;
        if (type == ListType.TaoZ) {
            if (CurChooseList == null) {
                CurChooseList = isOpenList ? ZBOpenList : ZBList;
                CurChooseList.MyTransform.localPosition = Vector3.zero;
                CurChooseList.SetIsShowing(true);
                RefreshType();
                return;
            }
            JinxServiceFactory.SharedJinxServiceFactory().GetAudioService().PlaytAudio("SFX_TaskOut");
            MoveListX(CurChooseList.MyTransform, CurChooseList.MyTransform.localPosition.x, moveOutX, 0.1f, () => {
                CurChooseList.RecycleItemModel();
                CurChooseList.MyTransform.localPosition = new Vector3(10000, 0, 0);
                CurChooseList.SetIsShowing(false);
                CurChooseList = isOpenList ? ZBOpenList : ZBList;
                MoveListX(CurChooseList.MyTransform, moveInStarX, 0, 0.1f, null);
                CurChooseList.SetIsShowing(true);
                CurChooseList.ResetPanel(0, null);
                CurChooseList.RefreshListNotChangeData();
                RefreshType();
            });
        } else {
            ZBPartType partType;
            switch (type) {
                case ListType.FX:partType = ZBPartType.FaXing;break;
                case ListType.YF:partType = ZBPartType.YiFu; break;
                case ListType.ST:partType = ZBPartType.ShouTao; break;
                case ListType.KZ:partType = ZBPartType.KuZi; break;
                default: partType = ZBPartType.XieZi; break;
            }
            JinxServiceFactory.SharedJinxServiceFactory().GetAudioService().PlaytAudio("SFX_TaskOut");
            MoveListX(CurChooseList.MyTransform, CurChooseList.MyTransform.localPosition.x, moveOutX, 0.1f, () => {
                CurChooseList.RecycleItemModel();
                CurChooseList.MyTransform.localPosition = new Vector3(10000, 0, 0);
                CurChooseList.SetIsShowing(false);
                CurChooseList = isOpenList ? ZBPartOpenList : ZBPartList;
                MoveListX(CurChooseList.MyTransform, moveInStarX, 0, 0.1f, null);
                CurChooseList.SetIsShowing(true);
                ZBPartList?.RefreshData(partType);
                ZBPartOpenList?.RefreshData(partType);                
                RefreshType();
            });
        }        
    }

    private void RefreshType() {
        mUIView.SetOnChooseHair(listType.Value == ListType.FX);
        mUIView.SetOnChooseTop(listType.Value == ListType.YF);
        mUIView.SetOnChooseHands(listType.Value == ListType.ST);
        mUIView.SetOnChooseBottom(listType.Value == ListType.KZ);
        mUIView.SetOnChooseShose(listType.Value == ListType.XZ);
        isTweeningList = false;

        if (onFinishRefreshList != null) {
            onFinishRefreshList();
            onFinishRefreshList = null;
        }
    }

    private Action onFinishRefreshList;

    private void OnClickShanZhiPartItem(ZBPartItemUIViewModel partItem) {
        IPartData partData = partItem.CurPart;
        myManager.roleModelManager.PlayEquipPartDongHua(partData.PartType);
        if (curDetailPart != null && curDetailPart.Equals(partData))
            return;
        curDetailPart = partData;
        MiaoShuWindow.SetPartMiaoSu(partData.PartIntro);
        if (SetPartToChoose(partData)){
            myManager.roleModelManager.ChangePart(partData);
        }
        if (partData.ShanZhiId == -1) {
            PartDatas.Clear();
            curDetailZBTZ = null;
            MiaoShuWindow.SetEquipmentMiaoShu("");
            mUIView.SetShiChuanTital(JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage(partData.PartName));
            mUIView.ShowShiChuanEquipButton(false);
            mUIView.ShowShiChuanIsEquipedTag(false);
            equipmentDetailPage.SetEquipmentName(partData.PartName);
            equipmentDetailPage.SetMultipluerUI(partData.UIFenShuJiaCheng);
            if(partData is QiaoBaData qiaoBaData) {
                equipmentDetailPage.SetBuffStatus(qiaoBaData.BuffType, JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage(qiaoBaData.BuffInfo));
            } else {
                equipmentDetailPage.SetBuffStatus(NewBuffType.NOTYPE, "");
            }
        } else {
            ShanZhiData curData = mShanZhiManager.GetShanZhiData(partData.ShanZhiId);
            if(curDetailZBTZ == null || !curData.Equals(curDetailZBTZ)) {
                PartDatas.Clear();
                curDetailZBTZ = curData;
                for (int i = 0; i < curData.PartDataList.Count; i++) {
                    IPartData partDataInShanZhi = curData.PartDataList[i];
                    PartDatas.Add(partDataInShanZhi.PartType, partDataInShanZhi);
                }
                MiaoShuWindow.SetEquipmentMiaoShu(curData.EquipmentIntro);
                mUIView.SetShiChuanTital(JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage(curData.EquipmentName));
                mUIView.ShowShiChuanEquipButton(false);
                mUIView.ShowShiChuanIsEquipedTag(false);
                equipmentDetailPage.SetEquipmentName(curData.EquipmentName);
                equipmentDetailPage.SetMultipluerUI(curData.UIFenShuJiaCheng);
                equipmentDetailPage.SetBuffStatus(curData.ShanZhiBuffType, JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage(curData.BuffInfo));
            }
        }        
        equipmentDetailPage.SetCanControlSpecailBone(partData.CanControllSpecialBone);
        equipmentDetailPage.SetCanControlSiWa(partData.isSiWa);
        equipmentDetailPage.SetCanUploadImage(partData.CanUploadImageChangeMate);
        equipmentDetailPage.SetEquipmentDetail(partData);
        equipmentDetailPage.ShowView(true);

        if (partData.IsOwnForSort) {
            SetPartToEquiped(partData);
            if (mShanZhiManager.GetZBPartIsNew(partData)) {
                mShanZhiManager.SetZBPartIsNew(partData, false);
                partItem.SetPartIsNew(false);
                myManager.RefreshRedPoint();
                CheckChooseTypeRedPoint();
            }
        } else {
            mRenWuJianTingManager.AddTryEquipmentTimes(FaLaoHuHang.JiaFaLao(1));
            myManager.PopupWindow(partData.UnlockConfig, GetSaleRefreshItem, ()=>{
                if (IsShowingDetail) {
                    equipmentDetailPage.HideView();
                }
            }, () => {
                if (IsShowingDetail) {
                    equipmentDetailPage.ShowView(true);
                }
            }, true);
        }
    }

    protected override void ChangeOpenList(bool isOpen, bool canAudio, Action onFinishMove) {
        isOpenList = isOpen;
        mUIView.TweenModelToOpen(isOpen, IsShowingDetail);
        mUIView.SetOpenStatus(isOpenList);
        if(listType.Value == ListType.TaoZ) {
            RefreshType(isOpenList ? ZBOpenList : ZBList);
        }else {
            RefreshType(isOpenList ? ZBPartOpenList : ZBPartList);
        }
        void RefreshType(ZBList targetList) {
            isTweeningList = true;
            if (isOpenList) {
                CurChooseList.MyTransform.localPosition = new Vector3(10000, 0, 0);
                CurChooseList.RecycleItemModel();
                CurChooseList.SetIsShowing(false);
                CurChooseList = targetList;
                if (canAudio) {
                    JinxServiceFactory.SharedJinxServiceFactory().GetAudioService().PlaytAudio("KejiTaskIn", 0.6f, true);
                }
                MoveListX(CurChooseList.MyTransform, 219, 0, 0.1f, () => {
                    isTweeningList = false;
                    onFinishMove?.Invoke();
                });
                CurChooseList.SetIsShowing(true);
                CurChooseList.RefreshListNotChangeData();
            } else {
                if (canAudio) {
                    JinxServiceFactory.SharedJinxServiceFactory().GetAudioService().PlaytAudio("KejiTaskIn", 0.6f, true);
                }
                MoveListX(CurChooseList.MyTransform, CurChooseList.MyTransform.localPosition.x, 219, 0.1f, () => {
                    CurChooseList.MyTransform.localPosition = new Vector3(10000, 0, 0);
                    CurChooseList.RecycleItemModel();
                    CurChooseList.SetIsShowing(false);
                    targetList.MyTransform.localPosition = Vector3.zero;
                    targetList.SetIsShowing(true);
                    targetList.RefreshListNotChangeData();
                    CurChooseList = targetList;
                    isTweeningList = false;
                    onFinishMove?.Invoke();
                });
            }
        }
    }

    private void OnClickHair() {
        if (JinxServiceFactory.SharedJinxServiceFactory().GetGameStatisticsService().NeedShowHairRedPoint()) {
            JinxServiceFactory.SharedJinxServiceFactory().GetGameStatisticsService().SetNeedShowHairRedPoint();
            NeedShowHairRedPoint.Value = mShanZhiManager.HaveNewQiaoBa;
        }
        if (isTweeningList) return;
        listType.Value = listType.Value == ListType.FX ? ListType.TaoZ : ListType.FX;

        onFinishRefreshList = () => { onClickHairTag?.Invoke(); };
    }

    private void OnClickTop() {
        if (isTweeningList) return;
        listType.Value = listType.Value == ListType.YF ? ListType.TaoZ : ListType.YF;
    }

    private void OnClickHands() {
        if (isTweeningList) return;
        listType.Value = listType.Value == ListType.ST ? ListType.TaoZ : ListType.ST;
    }

    private void OnClickBottom() {
        if (isTweeningList) return;
        listType.Value = listType.Value == ListType.KZ ? ListType.TaoZ : ListType.KZ;
    }

    private void OnClickShose() {
        if (isTweeningList) return;
        listType.Value = listType.Value == ListType.XZ ? ListType.TaoZ : ListType.XZ;
    }

    private void OnClickPaiXu() {
    }

    private void ClickEquipAll() {
        YiJianZhuangBei();
        CheckChooseTypeRedPoint();
        myManager.RefreshRedPoint();
        myManager.roleModelManager.RefreshJinxModel(onChooseParts);
        myManager.roleModelManager.PlayEquipPartDongHua(BrireRel.EnumGetter<ZBPartType>.GetRandomEnum());
    }

    private void EquipTryEquipmentPart() {
        YiJianZhuangBei();
        CheckChooseTypeRedPoint();
        myManager.RefreshRedPoint();
        mUIView.ShowShiChuanEquipButton(false);
        mUIView.ShowShiChuanIsEquipedTag(true);
    }
    private void YiJianZhuangBei() {
        foreach (var item in PartDatas.Values) {            
            if (item.IsOwn.JieFaLaoZi().Equals(item.UniqueId + "_8888") || item.IsTry.JieFaLaoZi().Equals(item.UniqueId + "_7777")) {
                SetPartToChoose(item);
                SetPartToEquiped(item);
                mShanZhiManager.SetZBPartIsNew(item, false);
                SetItemToNotNew(item.UniqueId);
            }
        }
    }

    private void ShowCiTiaoDetail() {
        ciTiaoDetail.DoShow();
    }

    private void ShowIntorWindow() {
        MiaoShuWindow.DoShow();
    }

    
    private void ShowTryModel(IPartData data) {
        myManager.roleModelManager.SetRoleModelToEquipmentPageShiChuan(SetRoleModelToEquipmentPageShiChuan);
        myManager.roleModelManager.RefreshJinxModel(PartDatas);
    }

    private void CloseTryEquipment() {
        myManager.SetRoleModelToEquipmentPage();
        myManager.roleModelManager.RefreshJinxModel(onChooseParts);
    }

    private void OnClickShengXing() {
    }

    private void OnClickGetIt(IPartData data, string tips) 
    {
        if (data.IsOwn.JieFaLaoZi().Equals(data.UniqueId + "_8888")) {
            return;
        }
        if(myManager.JumpToGetWayPage(data.UnlockConfig)) {
            return;
        }
        if(myManager.PopupWindow(data.UnlockConfig, GetSaleRefreshItem, ()=> {
            if (IsShowingDetail) {
                equipmentDetailPage.HideView();
            }
        }, () => {
            if (IsShowingDetail) {
                equipmentDetailPage.ShowView(true);
            }
        }, false)) {
            return;
        }
        bool check = false;
        switch (data.UnlockConfig.UnlockType) {
            case ItemUnlockType.EventTimes:
                var curNum = JinxServiceFactory.SharedJinxServiceFactory().GetGameStatisticsService().GetJoinEventNewTimes();
                var curLockNum = data.UnlockConfig.UnlockCost.JieFaLaoZheng();
                check = curNum >= curLockNum;
                break;
            case ItemUnlockType.JueSeLevel:
                var curNum1 = JinxServiceFactory.SharedJinxServiceFactory().GetJinxRoleService().GetDefaultCharacter().level;
                var curLockNum1 = data.UnlockConfig.UnlockCost.JieFaLaoZheng();
                check = curNum1 >= curLockNum1;
                break;
            case ItemUnlockType.Score:
                var curNum2 = JinxServiceFactory.SharedJinxServiceFactory().GetGameStatisticsService().GetTotalScore();
                var curLockNum2 = data.UnlockConfig.UnlockCost.JieFaLaoZheng();
                check = curNum2 >= curLockNum2;
                break;
            case ItemUnlockType.Combo:
                var curNum3 = JinxServiceFactory.SharedJinxServiceFactory().GetGameStatisticsService().ReturnTotalComboCount();
                var curLockNum3 = data.UnlockConfig.UnlockCost.JieFaLaoZheng();
                check = curNum3 >= curLockNum3;
                break;
            case ItemUnlockType.NorMalTraveled:
                var curNum4 = JinxServiceFactory.SharedJinxServiceFactory().GetGameStatisticsService().GetMaxTravel("NORMALTRAVEL");
                var curLockNum4 = data.UnlockConfig.UnlockCost.JieFaLaoZheng();
                check = curNum4 >= curLockNum4;
                break;
            case ItemUnlockType.EasyTraveled:
                var curNum5 = JinxServiceFactory.SharedJinxServiceFactory().GetGameStatisticsService().GetMaxTravel("EASYTTRAVEL");
                var curLockNum5 = data.UnlockConfig.UnlockCost.JieFaLaoZheng();
                check = curNum5 >= curLockNum5;
                break;
            case ItemUnlockType.HellTraveled:
                var curNum6 = JinxServiceFactory.SharedJinxServiceFactory().GetGameStatisticsService().GetMaxTravel("HELLTTRAVEL");
                var curLockNum6 = data.UnlockConfig.UnlockCost.JieFaLaoZheng();
                check = curNum6 >= curLockNum6;
                break;
            case ItemUnlockType.Multiple:
                var curNum7 = Convert.ToInt32(JinxServiceFactory.SharedJinxServiceFactory().GetGameStatisticsService().GetScoreMultiplierWithGameStart() * 100);
                var curLockNum7 = data.UnlockConfig.UnlockCost.JieFaLaoZheng();
                check = curNum7 >= curLockNum7;
                break;
            case ItemUnlockType.Perfect:
                var curNum8 = JinxServiceFactory.SharedJinxServiceFactory().GetGameStatisticsService().ReturnTotalPerfectCount();
                var curLockNum8 = data.UnlockConfig.UnlockCost.JieFaLaoZheng();
                check = curNum8 >= curLockNum8;
                break;
        }

        if (!check) {
            JinxCommonPopup.jinxCommonPopupInstance.ShowSimplePopup(tips);
            return;
        }
        else {
            JinxReward newRewardData = new JinxReward {
                rewardType = data.UniqueId,
                rewardCount = 1
            };
            chestPlayingUIManager.chestPlayingUIManagerInstance.ChestRwdShowNEW(newRewardData, DianJiGouMaiAnNiuChengGongFaJiang, GetRewardWay.Normal);
        }
    }

    private void OnClickHeCheng() {


    }

    private void GetSaleRefreshItem(string saleId) {
        CheckMuti();
        FlurryStatisticsGame.Sale_Buy_Local(saleId, 2);
        if(PartDatas.Count == 0) {
            GetSinglePartRefreshItem(curDetailPart);
        } else {
            foreach (var item in PartDatas.Values) {
                GetSinglePartRefreshItem(item);
            }
        }
        if(curDetailZBTZ != null) {
            mUIView.ShowShiChuanEquipButton(curDetailZBTZ.IsGetALL);
        }
        equipmentDetailPage.RefreshCurPartStatus();
    }



    private void GetSinglePartRefreshItem(IPartData part) {
        ZBOpenList?.RefreshItem(part.UniqueId);
        ZBPartOpenList?.RefreshItem(part.UniqueId);
        if (!isPad) {
            ZBList.RefreshItem(part.UniqueId);
            ZBPartList.RefreshItem(part.UniqueId);
        }
    }

    private void DianJiGouMaiAnNiuChengGongFaJiang() {
        GetSinglePartRefreshItem(curDetailPart);
        equipmentDetailPage.RefreshCurPartStatus();
    }

    private void CheckMuti() {
        var oldMuti = JinxServiceFactory.SharedJinxServiceFactory().GetGameStatisticsService().GetLastEntryEquipmentMultiplier();
        var newMuti =  myManager.AllTaoZhuangFSJC - oldMuti;
        if (Mathf.RoundToInt(newMuti * 100) != 0) {
            gameStatisticsService.SaveLastEntryEquipmentMultiplier(myManager.AllTaoZhuangFSJC);
            StartUpScoreMultiplierNotAnima(newMuti);
        }
    }
    
    private void CheckItemOnChoose(ZBPartItemUIViewModel zuoLuoItem) {
        zuoLuoItem.SetPartOnChoose(IsOnChoose(zuoLuoItem.CurPart));
    }

    private void CheckItemOnEquiped(ZBPartItemUIViewModel zuoLuoItem) {
        zuoLuoItem.SetPartOnEquiped(mShanZhiManager.PartIsEquipped(zuoLuoItem.CurPart));
    }

    public void SetItemToChoose(string before, string target) {
        ZBOpenList?.SetItemToChoose(before, target);
        ZBPartOpenList?.SetItemToChoose(before, target);
        if (!isPad) {
            ZBList?.SetItemToChoose(before, target);
            ZBPartList?.SetItemToChoose(before, target);
        }
    }

    public void SetItemToEquiped(string before, string target) {
        ZBOpenList?.SetItemToEquiped(before, target);
        ZBPartOpenList?.SetItemToEquiped(before, target);
        if (!isPad) {
            ZBList?.SetItemToEquiped(before, target);
            ZBPartList?.SetItemToEquiped(before, target);
        }
    }

    private void SetItemToNotNew(string target) {
        ZBOpenList?.SetItemToNotNew(target);
        ZBPartOpenList?.SetItemToNotNew(target);
        if (!isPad) {
            ZBList?.SetItemToNotNew(target);
            ZBPartList?.SetItemToNotNew(target);
        }
    }

    private void ClickShowSpecailBone() {
        foreach (var item in onChooseParts.Values) {
            OnClickShowSpecailBone(item);
        }
    }

    private void ClickShowSiWa() {
        foreach (var item in onChooseParts.Values) {
            OnClickShowSiWa(item);
        }
    }

    private void OnClickShowSpecailBone(IPartData partData) {
        if (!partData.CanControllSpecialBone) {
            return;
        }
        bool needShow = !mShanZhiManager.GetNeedShowSpecialBoneGobj(partData);
        myManager.roleModelManager.SetNeedShowShanZhiSpecialBoneGobj(partData, needShow);
    }

    private void OnClickShowSiWa(IPartData partData) {
        if (!partData.isSiWa) {
            return;
        } 
        bool needShow = !mShanZhiManager.GetNeedShowSiWa(partData);
        myManager.roleModelManager.SetNeedShowShanZhiSiWa(partData, onChooseParts[partData.NeeCheckPart], needShow);
    }

    private void OnClickYuSheBtn() {
        if (IsShowingDetail) {
            equipmentDetailPage.RealCloseWindow(false);
        }
        myManager.ShowYuSheWindow(() => { myManager.SetRoleModelToEquipmentPage(); });
    }

    public void ClickEquipToCurYuShe(ShanZhiYuSheData curYuSheData) {
        void SetPartToEquip(IPartData part) {
            if (part == null) {
                return;
            }
            if (part.IsOwn.JieFaLaoZi().Equals(part.UniqueId + "_8888")) {
                SetPartToChoose(part);
                SetPartToEquiped(part);
            }
        }
        SetPartToEquip(mShanZhiManager.GetPartDataByPartId(curYuSheData.FaXingId));
        SetPartToEquip(mShanZhiManager.GetPartDataByPartId(curYuSheData.YiFuId));
        SetPartToEquip(mShanZhiManager.GetPartDataByPartId(curYuSheData.ShouTaoId));
        SetPartToEquip(mShanZhiManager.GetPartDataByPartId(curYuSheData.KuZiId));
        SetPartToEquip(mShanZhiManager.GetPartDataByPartId(curYuSheData.XieZiId));
        myManager.roleModelManager.RefreshJinxModel(onChooseParts);
    }

    public bool SetPartToChoose(IPartData data) {
        this.onChooseParts.TryGetValue(data.PartType, out var before);
        if (before != null && before.UniqueId != data.UniqueId) {
            SetItemToChoose(before.UniqueId, data.UniqueId);
            this.onChooseParts[data.PartType] = data;
            RefreshConControlValue();
            return true;
        }
        return false;
    }

    private void RefreshConControlValue() {
        bool canControlSpecailBone = false;
        bool canControlSiWa = false;
        foreach (var item in onChooseParts.Values) {
            if (item.CanControllSpecialBone) {
                canControlSpecailBone = true;
            }
            if (item.isSiWa) {
                canControlSiWa = true;
            }
        }
        mCanControlSpecailBone.Value = canControlSpecailBone;
        mCanControlSiWa.Value = canControlSiWa;
    }

    public void RefreshDefShanZhiToChoose() {
        foreach (var item in mShanZhiManager.GetDefaultEquipmentParts().Values) {
            SetPartToChoose(item);
        }
    }

    private bool IsOnChoose(IPartData data) {
        this.onChooseParts.TryGetValue(data.PartType, out var before);
        return before != null && before.UniqueId == data.UniqueId;
    }

    public void SetPartToEquiped(IPartData data) {
        IPartData before = mShanZhiManager.GetDefaultPartByPartType(data.PartType);
        
        if (before.UniqueId != data.UniqueId) {
            SetItemToEquiped(before.UniqueId, data.UniqueId);
            mShanZhiManager.SetDefaultEquipmentPart(data.PartType, data.UniqueId, myManager.chanaracterId);
        }
    }

    private void OnClickUploadImage(IPartData partData, GameObject partModel) {
        JinxCommonPopup.jinxCommonPopupInstance.JuhuaShow();

        PhotoManager.shareInstance.OpenXiangChe(tex2D => {
            JinxCommonPopup.jinxCommonPopupInstance.JuhuaHide();
            if (tex2D == null) {
                JinxCommonPopup.jinxCommonPopupInstance.ShowSimplePopupByLocalKey("ReadPhotoFailed");
                return;
            }
            UploadImageObjControl.ShareInstance.UploadImageAndChangeToLocal(
                            partData.UniqueId, TextureTools.ScaleTextureAndReadCenter(tex2D, 512, 512),
                            () => {
                                myManager.roleModelManager.ChangePart(partData, false);
                            });
        });
    }

    private void OnClickRefreshImage(IPartData partData) {
        UploadImageObjControl.ShareInstance.ResetMatToOriginalAndDeleteLocal(partData.UniqueId, ()=> {
            myManager.roleModelManager.ChangePart(partData, false);
        });
    }

    private void ClearRedPoint() {
        JinxServiceFactory.SharedJinxServiceFactory().GetGameStatisticsService().SetNeedShowHairRedPoint();
        var list = mShanZhiManager.ClearAllNew();
        for (int i = 0; i < list.Count; i++) {
            SetItemToNotNew(list[i]);
        }
        NeedShowHairRedPoint.Value = false;
        NeedShowTopRedPoint.Value = false;
        NeedShowHandsRedPoint.Value = false;
        NeedShowBottomRedPoint.Value = false;
        NeedShowShoseRedPoint.Value = false;
        myManager.RefreshRedPoint();
        JinxCommonPopup.jinxCommonPopupInstance.ShowSimplePopupByLocalKey("RedPointYiQingChuTips");
    }

    public void ShowHairButtonGuide(bool show) {
        mUIView.ShowHairGuide(show);
    }

    public void ShowTargetQiaoBa(string hairId) {
        CurChooseList.FindPart(hairId);
    }
}
