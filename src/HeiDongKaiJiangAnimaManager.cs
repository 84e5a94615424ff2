/*
 * Runs the draw animation and prepares the scene it plays in. StartKaiJiangAnima shows the corner
 * icon UI and registers two timed events on the draw clip. It stores the reward callback and
 * starts the timeline, either from its first frame or further in when the skip setting is on. The
 * two event handlers check that skip setting in opposite ways, so only one of them hands off to
 * the reward display, and the stored callback runs at most once per start. RefreshKaiJiangPage
 * first brings the hunter model up to date with the player's current parts, mount and hair, and
 * only then rebuilds the black hole.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using UnityEngine;
using UnityEngine.Playables;



public class HeiDongKaiJiangAnimaManager : MonoBehaviour
{
    /// <summary>
    /// 动画帧事件监听
    /// </summary>
    [SerializeField] AnimatorEventControl kaiJiangAnimatorEvent;

    /// <summary>
    /// 开奖动画
    /// </summary>
    [SerializeField] PlayableDirector kaiJiangAnima;
    /// <summary>
    /// 开奖动画物体
    /// </summary>
    [SerializeField] GameObject gobjPa;

    /// <summary>
    /// 猎人模型
    /// </summary>
    [SerializeField] GameObject gobjRoleModel;

    /// <summary>
    /// 黑洞动画的父物体
    /// </summary>
    [SerializeField] Transform gobjBlackHoleParent;

    /// <summary>
    /// 右上角的ui
    /// </summary>
    [SerializeField] HeiDongKaiJiangUserIconUIViewModel userIconUI;
    /// <summary>
    /// 当前装备的部件
    /// </summary>
    Dictionary<ZBPartType, IPartData> curEquipPart;

    /// <summary>
    /// Mount last applied to the model; null until the first CheckRoleEquip, then compared by
    /// UniqueId.
    /// </summary>
    ZuoLuoData curEquipZuoLuo;
    /// <summary>
    /// One-shot reward callback set by StartKaiJiangAnima and cleared by StartShowJiangLi after it
    /// runs.
    /// </summary>
    System.Action mStartShowJiangLi;
    private HeiDongDataManager dataManager => JinxServiceFactory.SharedJinxServiceFactory().GetHeiDongDataManager();

    public void StartKaiJiangAnima(System.Action startShowJiangLi)
    {
        userIconUI.ShowView(true);
        // The quick handler is registered at 65f / 30f (about 2.17) and the normal one at 75f /
        // 30f (2.5). Each checks the skip flag, so only one of them actually fires the callback.
        kaiJiangAnimatorEvent.IniteAnimaitonEvent(QuickStartShowJiangLi, "KaiJiang", 65f / 30f);
        kaiJiangAnimatorEvent.IniteAnimaitonEvent(NormalStartShowJian, "KaiJiang", 75f / 30f);
        gobjPa.SetActive(true);
        // The rotation is reset on every start, so the animation object always begins facing 180
        // degrees about Y.
        gobjPa.transform.localEulerAngles = new Vector3(0, 180, 0);
        // Stored before playback starts so the frame events registered above can reach it.
        mStartShowJiangLi = startShowJiangLi;
        HeiDongKaiJiangBlackHole.ShowBlackHolePinJieParticle();
        // With skipping on, the director starts at frame 80 instead of 0, and the earlier event
        // time is the one that passes the skip check.
        kaiJiangAnima.PlayFromStartFrame(dataManager.GetIsSkipKaiJiangAnima() ? 80 : 0);
    }

    public async Task RefreshKaiJiangPage(HeiDongRewardLevel maxLevel)
    {
        // Awaited in order: the model's equipment is settled before the black hole is rebuilt.
        await CheckRoleEquip();
        await HeiDongKaiJiangBlackHole.RefreshBlackHole(gobjBlackHoleParent, maxLevel);
    }

    void NormalStartShowJian()
    {
        // Counterpart of QuickStartShowJiangLi: this path fires only when skipping is off.
        if (!dataManager.GetIsSkipKaiJiangAnima())
        {
            StartShowJiangLi();
        }
    }

    void QuickStartShowJiangLi()
    {
        if (dataManager.GetIsSkipKaiJiangAnima())
        {
            StartShowJiangLi();
        }
    }

    void StartShowJiangLi()
    {
        // The null check and the reset below make the callback run at most once, even if the
        // events fire again.
        if (mStartShowJiangLi != null)
        {
            mStartShowJiangLi();
            mStartShowJiangLi = null;
        }
    }

    /// <summary>
    /// 模型检查装备
    /// </summary>
    async Task CheckRoleEquip()
    {
        // 获取最新的装备数据
        var chanaracterId = JinxServiceFactory.SharedJinxServiceFactory().GetJinxPlayerService().GetDefaultCharacterID();
        // Created lazily and kept between calls, so later refreshes reload only the slots that
        // changed.
        if (curEquipPart == null)
        {
            curEquipPart = new Dictionary<ZBPartType, IPartData>();
        }

        var newPart = JinxServiceFactory.SharedJinxServiceFactory().GetShanZhiDataService().GetDefaultEquipmentParts(0);
        foreach (var item in newPart)
        {
            // A slot is reapplied when it is new or its UniqueId differs. Slots missing from
            // newPart are left in the cache untouched.
            if (!curEquipPart.ContainsKey(item.Key) || curEquipPart[item.Key].UniqueId != item.Value.UniqueId)
            {
                curEquipPart[item.Key] = item.Value;
                // Each changed part is awaited in turn, in dictionary enumeration order.
                await JinxModeCompounder.sharedModeCompounder().ChangeTargetEquiptPart(gobjRoleModel, chanaracterId, item.Value, false, false);
            }
        }
        // 更换坐骑
        var defualtzuoluo = JinxServiceFactory.SharedJinxServiceFactory().GetZuoLuoDataService().GetDefaultZuoLuo();
        // A null cache forces the mount to load on the first call; after that it reloads only when
        // the UniqueId changes.
        if (curEquipZuoLuo == null || curEquipZuoLuo.UniqueId != defualtzuoluo.UniqueId)
        {
            curEquipZuoLuo = defualtzuoluo;
            // The mount is applied to slot 6 with its numeric id padded to three digits, so 7
            // becomes "007".
            await JinxModeCompounder.sharedModeCompounder().ChangeTargetEquiptPart(gobjRoleModel, chanaracterId, 6,
                curEquipZuoLuo.UniqueIdInt.ToString("D3"), false, false);
        }
        // 换发型
        var character = JinxServiceFactory.SharedJinxServiceFactory().GetJinxRoleService().GetDefaultCharacter().characterId;
        var lufei = JinxServiceFactory.SharedJinxServiceFactory().GetJinxRoleService().GetCharacterDefaultLuFei(character);
        // The hair skin is not compared with any cache, so it is reapplied on every refresh.
        ModelNodeAttrs.changeCharacterSkin(gobjRoleModel, lufei, null, null, null, null);
    }
}
