/*
 * Routes one reward to the goods view that matches it and keeps only that view visible.
 * SetRewardInfo looks up the reward's goods config and picks a view by popup type, and for
 * clothing also by equip slot. It switches visibility through SetRewardInfoUiShow, then awaits
 * that view's own SetRewardInfo. InitInfoManager must run first so that the detail buttons on the
 * weapon and clothing views open popups. Both popup handlers pass OnCloseDetailWindow, so the
 * callback given to SetOnCloseDetailWindowCallback fires when either detail window closes.
 * RecycleItemModel asks the views to release their loaded models.
 */
using System.Collections.Generic;
using BrireRel;
using UnityEngine;
using UnityEngine.Serialization;
using Task = System.Threading.Tasks.Task;

/// <summary>
/// 商品信息器
/// </summary>

/// <typeparam name="IReward">服务器或接口下发的奖励结构，定义了本地能获取的信息任意多个</typeparam>
/// <typeparam name="IZuoLuo">武器</typeparam>
/// <typeparam name="IShanZhi">衣服</typeparam>
/// <typeparam name="ITouXiang">头像</typeparam>
/// <typeparam name="IMakeUp">化妆品</typeparam>
/// <typeparam name="IZiTai">姿态</typeparam>
/// <typeparam name="ILeaderboardCard">排行榜牌</typeparam>
/// <typeparam name="INormal">其他</typeparam>
public abstract class
    GoodsInfoManager<
        IReward, IZuoLuo, IShanZhi, ITouXiang, IMakeUp, IZiTai, ILeaderboardCard, INormal> : MonoBehaviour where IReward : IRewardConfig
    where IZuoLuo : ZuoLuoGoodsInfo<IReward>
    where IShanZhi : ShanZhiGoodsInfo<IReward>
    where ITouXiang : TouXiangGoodsInfo<IReward>
    where IMakeUp : MakeUpGoodsInfo<IReward>
    where IZiTai : ZiTaiGoodsInfo<IReward>
    where ILeaderboardCard : LeaderboardCardGoodsInfo<IReward>
    where INormal : NormalGoodsInfo<IReward>
{
    [SerializeField, CustomLabel("模型的Layer")]
    private LayerEnum modelLayer = LayerEnum.particle;
    [SerializeField, CustomLabel("武器节点")]
    private IZuoLuo ZuoLuoInfoVM;
    /// <summary>
    /// Hairstyle view. It uses the clothing view type and is chosen for the Fashion equip slot.
    /// </summary>
    [SerializeField, CustomLabel("发型节点")]
    private IShanZhi HairInfoVM;
    /// <summary>
    /// Clothing views by equip slot: this one for Shangyi, ShanZhi1 for Shoutao, ShanZhi2 for Kuzi
    /// and ShanZhi3 for Xiezi. Any of them, and the hairstyle view, may be left unassigned, because
    /// every use here checks for null first.
    /// </summary>
    [SerializeField, CustomLabel("上衣")]
    private IShanZhi ShanZhiInfoVM;
    [SerializeField, CustomLabel("手套")]
    private IShanZhi ShanZhi1InfoVM;
    [SerializeField, CustomLabel("裤子")]
    private IShanZhi ShanZhi2InfoVM;
    [SerializeField, CustomLabel("鞋子")]
    private IShanZhi ShanZhi3InfoVM;
    [SerializeField, CustomLabel("头像节点")]
    private ITouXiang TouXiangInfoVM;
    [SerializeField, CustomLabel("皮肤节点")]
    private IMakeUp MakeUpInfoVM;
    [SerializeField, CustomLabel("姿态节点")]
    private IZiTai ZiTaiInfoVM;
    [SerializeField, CustomLabel("排行榜牌节点")]
    private ILeaderboardCard LeaderboardCardVM;
    /// <summary>
    /// Fallback view for every popup type that has no case of its own in SetRewardInfo.
    /// </summary>
    [SerializeField, CustomLabel("其他节点")]
    private INormal OtherInfoVM;
    /// <summary>
    /// Caller-supplied callback, run when a weapon or clothing detail window closes.
    /// </summary>
    private System.Action onCloseDetailWindow;
    private System.Action onClickDetailBtn;

    /// <summary>
    /// Set on the first InitInfoManager call and never reset in this class, so later calls do
    /// nothing and the callbacks are not wired twice.
    /// </summary>
    private bool isInit = false;

    //类初始化
    public void InitInfoManager()
    {
        if (isInit)
        {
            return;
        }

        isInit = true;
        if (ZuoLuoInfoVM != null)
        {
            // The weapon handler receives weapon data. The four clothing views and the hairstyle
            // view all share one handler, which receives a part dictionary and a display name.
            ZuoLuoInfoVM.SetOnClickDetailBtn((data) => { OnClickWeaponDetailBtn(data); });
        }
        if (ShanZhiInfoVM != null)
        {
            ShanZhiInfoVM.SetOnClickDetailBtn((data, equipmentName) => { OnClickShanZhiDetailBtn(data, equipmentName); });
        }

        if (ShanZhi1InfoVM != null)
        {
            ShanZhi1InfoVM.SetOnClickDetailBtn((data, equipmentName) => { OnClickShanZhiDetailBtn(data, equipmentName); });
        }

        if (ShanZhi2InfoVM != null)
        {
            ShanZhi2InfoVM.SetOnClickDetailBtn((data, equipmentName) => { OnClickShanZhiDetailBtn(data, equipmentName); });
        }

        if (ShanZhi3InfoVM != null)
        {
            ShanZhi3InfoVM.SetOnClickDetailBtn((data, equipmentName) => { OnClickShanZhiDetailBtn(data, equipmentName); });
        }

        if (HairInfoVM != null)
        {
            HairInfoVM.SetOnClickDetailBtn((data, equipmentName) => { OnClickShanZhiDetailBtn(data, equipmentName); });
        }
    }

    /// <summary>
    /// 设置奖励信息
    /// </summary>
    /// <param name="reward"></param>
    /// <returns></returns>
    public virtual async Task SetRewardInfo(IReward reward)
    {
        // The goods config is found by the reward's type string, and its PopupType decides which
        // view shows the reward.
        var goodsInfo = GoodsConfigService.ShareSingleTon.GetGoodsInfo(reward.rewardType);
        switch (goodsInfo.PopupType)
        {
            case PopupType.NPCZuoLuo:
                // Visibility is switched before the await, so the chosen view appears and the
                // previous one hides at once, while the content is still loading.
                SetRewardInfoUiShow(ZuoLuoInfoVM.gameObject);
                await ZuoLuoInfoVM.SetRewardInfo(reward);
                break;
            case PopupType.NPCShanZhi:
                // Clothing is split further by equip slot. If the slot has no case or its view is
                // unassigned, nothing is loaded and every view keeps its current visibility.
                ShanZhiGoodsEquipType shanZhiGoodsEquipType = goodsInfo.ShanZhiGoodsEquipType;
                switch (shanZhiGoodsEquipType)
                {
                    case ShanZhiGoodsEquipType.Shangyi:
                        if (ShanZhiInfoVM != null)
                        {
                            SetRewardInfoUiShow(ShanZhiInfoVM.gameObject);
                            await ShanZhiInfoVM.SetRewardInfo(reward);
                        }

                        break;
                    case ShanZhiGoodsEquipType.Shoutao:
                        if (ShanZhi1InfoVM != null)
                        {
                            SetRewardInfoUiShow(ShanZhi1InfoVM.gameObject);
                            await ShanZhi1InfoVM.SetRewardInfo(reward);
                        }

                        break;
                    case ShanZhiGoodsEquipType.Kuzi:
                        if (ShanZhi2InfoVM != null)
                        {
                            SetRewardInfoUiShow(ShanZhi2InfoVM.gameObject);
                            await ShanZhi2InfoVM.SetRewardInfo(reward);
                        }

                        break;
                    case ShanZhiGoodsEquipType.Xiezi:
                        if (ShanZhi3InfoVM != null)
                        {
                            SetRewardInfoUiShow(ShanZhi3InfoVM.gameObject);
                            await ShanZhi3InfoVM.SetRewardInfo(reward);
                        }

                        break;
                    // The Fashion slot goes to the hairstyle view.
                    case ShanZhiGoodsEquipType.Fashion:
                        if (HairInfoVM != null)
                        {
                            SetRewardInfoUiShow(HairInfoVM.gameObject);
                            await HairInfoVM.SetRewardInfo(reward);
                        }

                        break;
                }

                break;
            case PopupType.NPCTouPic:
                SetRewardInfoUiShow(TouXiangInfoVM.gameObject);
                await TouXiangInfoVM.SetRewardInfo(reward);
                break;
            case PopupType.NPCImg:
                SetRewardInfoUiShow(MakeUpInfoVM.gameObject);
                await MakeUpInfoVM.SetRewardInfo(reward);
                break;
            case PopupType.NPCEmoji:
                SetRewardInfoUiShow(ZiTaiInfoVM.gameObject);
                await ZiTaiInfoVM.SetRewardInfo(reward);
                break;
            case PopupType.NPCNameCard:
                SetRewardInfoUiShow(LeaderboardCardVM.gameObject);
                await LeaderboardCardVM.SetRewardInfo(reward);
                break;
            // Any popup type not listed above, including clothing-free types such as generic
            // items, lands on the fallback view.
            default:
                SetRewardInfoUiShow(OtherInfoVM.gameObject);
                await OtherInfoVM.SetRewardInfo(reward);
                break;
        }
    }

    /// <summary>
    /// 设置奖励信息UI显示
    /// </summary>
    /// <param name="target"></param>
    private void SetRewardInfoUiShow(GameObject target)
    {
        // Each assigned view is shown only if its GameObject is the target, and every other
        // assigned view is hidden. For example, if the target is ShanZhi2InfoVM.gameObject, that
        // view gets ShowView(true) and the rest get ShowView(false).
        if (ZuoLuoInfoVM != null)
        {
            ZuoLuoInfoVM.ShowView(target.Equals(ZuoLuoInfoVM.gameObject));
        }

        if (ShanZhiInfoVM != null)
        {
            ShanZhiInfoVM.ShowView(target.Equals(ShanZhiInfoVM.gameObject));
        }

        if (ShanZhi1InfoVM != null)
        {
            ShanZhi1InfoVM.ShowView(target.Equals(ShanZhi1InfoVM.gameObject));
        }

        if (ShanZhi2InfoVM != null)
        {
            ShanZhi2InfoVM.ShowView(target.Equals(ShanZhi2InfoVM.gameObject));
        }

        if (ShanZhi3InfoVM != null)
        {
            ShanZhi3InfoVM.ShowView(target.Equals(ShanZhi3InfoVM.gameObject));
        }

        if (HairInfoVM != null)
        {
            HairInfoVM.ShowView(target.Equals(HairInfoVM.gameObject));
        }

        if (TouXiangInfoVM != null)
        {
            TouXiangInfoVM.ShowView(target.Equals(TouXiangInfoVM.gameObject));
        }

        if (MakeUpInfoVM != null)
        {
            MakeUpInfoVM.ShowView(target.Equals(MakeUpInfoVM.gameObject));
        }

        if (ZiTaiInfoVM != null)
        {
            ZiTaiInfoVM.ShowView(target.Equals(ZiTaiInfoVM.gameObject));
        }

        if (LeaderboardCardVM != null)
        {
            LeaderboardCardVM.ShowView(target.Equals(LeaderboardCardVM.gameObject));
        }

        if (OtherInfoVM != null)
        {
            OtherInfoVM.ShowView(target.Equals(OtherInfoVM.gameObject));
        }
    }

    /// <summary>
    /// 回收所有物体
    /// </summary>
    public virtual void RecycleItemModel()
    {
        // Only the weapon view, the four clothing views, the hairstyle view and the avatar view
        // are asked to recycle. The makeup, pose, leaderboard card and fallback views are not
        // called here.
        if (ZuoLuoInfoVM != null)
        {
            ZuoLuoInfoVM.RecycleItemModel();
        }

        if (ShanZhiInfoVM != null)
        {
            ShanZhiInfoVM.RecycleItemModel();
        }

        if (ShanZhi1InfoVM != null)
        {
            ShanZhi1InfoVM.RecycleItemModel();
        }

        if (ShanZhi2InfoVM != null)
        {
            ShanZhi2InfoVM.RecycleItemModel();
        }

        if (ShanZhi3InfoVM != null)
        {
            ShanZhi3InfoVM.RecycleItemModel();
        }

        if (HairInfoVM != null)
        {
            HairInfoVM.RecycleItemModel();
        }

        if (TouXiangInfoVM != null)
        {
            TouXiangInfoVM.RecycleItemModel();
        }
    }

    /// <summary>
    /// 点击查看按钮触发
    /// </summary>
    public void OnClickDetailBtn()
    {
        onClickDetailBtn?.Invoke();
    }

    /// <summary>
    /// 点击查看武器详情
    /// </summary>
    /// <param name="data"></param>
    
    private void OnClickWeaponDetailBtn(ZuoLuoData data)
    {
        // Null data opens nothing. Otherwise the shared popup shows the weapon window, and closing
        // it runs OnCloseDetailWindow.
        if (data == null) return;
        JinxCommonPopup.jinxCommonPopupInstance.ShowWeaponDetailWindow(data, OnCloseDetailWindow);
    }
    
    /// <summary>
    /// 点击查看衣服裤子鞋子详情
    /// </summary>
    /// <param name="partDatas"></param>
    private void OnClickShanZhiDetailBtn(Dictionary<ZBPartType, IPartData> partDatas, string EquipmentName)
    {
        // The dictionary is null when a clothing view is clicked before any of its rewards has
        // finished loading, so no window opens.
        if (partDatas == null) return;
        // The display controller arrives through a callback. InitModelDisplay is awaited before
        // any setter so the display is ready before the outfit and labels are applied, and
        // ShowModelDisplay runs last, once everything is set.
        JinxCommonPopup.jinxCommonPopupInstance.GetRoleModelDisplayController(async (obj) =>
            {
                await obj.InitModelDisplay();
                // The part dictionary becomes the outfit the role model wears. For a part that
                // belongs to no set, it holds that single part.
                BuildRoleModelInfo taozhuang = new BuildRoleModelInfo(partDatas);
                //设置角色形象数据
                obj.SetRoleModelInfo(taozhuang, false);
                //隐藏获取按钮
                obj.ShowGetButton(false);
                //设置名称
                obj.SetSuitName(EquipmentName);
                //不显示图标
                obj.SetIcon("");
                //不显示简介
                obj.SetIntro("");
                //设置点击关闭回调
                obj.SetOnCloseWindow(OnCloseDetailWindow);
                //显示模型展示控制器
                obj.ShowModelDisplay();
            }
        );
    }
    /// <summary>
    /// 设置模型信息显示清除回调
    /// </summary>
    /// <param name="callback"></param>
    public void SetOnCloseDetailWindowCallback(System.Action callback) {
        // Replaces any earlier callback instead of adding to it.
        onCloseDetailWindow = callback;
    }
    /// <summary>
    /// 调用详情窗口清除回调 
    /// </summary>
    private void OnCloseDetailWindow() {
        onCloseDetailWindow?.Invoke();
    }
}
