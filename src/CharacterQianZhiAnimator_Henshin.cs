/*
 * Henshin variant of the pre-animation. After the base registers the reveal on the "Henshin"
 * state, the end of the whole sequence is tied to the "Henshin_FX" effect animation. The object is
 * then dressed in five parts from the config's YuSheData; a config that is not
 * ShanZhiZiTaiConfig_HenShin uses a new ShanZhiYuSheData(1) instead. Finally the default character
 * skin is applied. Once the real character is shown, the animator object is hidden.
 */
using System;
using BrireRel;
using UnityEngine;
using UnityEngine.UI;

// Henshin
public class CharacterQianZhiAnimator_Henshin : AbsCharacterQianZhiAnimator
{
    [SerializeField] protected AnimationEventControl teXiaoAnimationEvent;

    protected override string stateName => "Henshin";

    public override void ShowCharacterQianZhiAnimator(Action showRealCharacter, ShanZhiZiTaiConfig data, Action allDongHuaFinish)
    {
        base.ShowCharacterQianZhiAnimator(showRealCharacter, data, allDongHuaFinish);
        // The sequence ends when the effect animation raises its event, not when the character
        // animator does.
        teXiaoAnimationEvent.IniteAnimaitonEvent(AllDongHuaFinish, "Henshin_FX");

        ShanZhiZiTaiConfig_HenShin temp = data as ShanZhiZiTaiConfig_HenShin;
        if (temp != null)
        {
            CheckShanZhi(temp.YuSheData);
        }
        else
        {
            // Configs of any other type still get a full outfit, built from a fresh
            // ShanZhiYuSheData(1) with empty ids filled below.
            CheckShanZhi(new ShanZhiYuSheData(1));
        }
        CheckSkin();
    }
    protected override void ShowRealCharacter()
    {
        base.ShowRealCharacter(); 
        animatorEventControl.SetActiveEx(false);
    }

    #region 功能方法

    private ShanZhiManager _shanZhiManager => JinxServiceFactory.SharedJinxServiceFactory().GetShanZhiDataService();

    private void CheckShanZhi(ShanZhiYuSheData temp)
    {
        // Each empty part id is replaced by a fixed default id, so all five slots receive a part.
        if (String.IsNullOrEmpty(temp.FaXingId))
        {
            temp.FaXingId = "h00_0";
        }
        if (String.IsNullOrEmpty(temp.YiFuId))
        {
            temp.YiFuId = "e00_0";
        }
        if (String.IsNullOrEmpty(temp.ShouTaoId))
        {
            temp.ShouTaoId = "e00_1";
        }
        if (String.IsNullOrEmpty(temp.KuZiId))
        {
            temp.KuZiId = "e00_2";
        }
        if (String.IsNullOrEmpty(temp.XieZiId))
        {
            temp.XieZiId = "e00_3";
        }
        var characterId = JinxServiceFactory.SharedJinxServiceFactory().GetJinxPlayerService().GetDefaultCharacterID();
        // Parts are applied to this GameObject for the default character, in the order hair, top,
        // gloves, bottom, boots, each with the final flag false.
        JinxModeCompounder.sharedModeCompounder().ChangeTargetEquiptPart(gameObject, characterId, _shanZhiManager.GetPartDataByPartId(temp.FaXingId), false);
        JinxModeCompounder.sharedModeCompounder().ChangeTargetEquiptPart(gameObject, characterId, _shanZhiManager.GetPartDataByPartId(temp.YiFuId), false);
        JinxModeCompounder.sharedModeCompounder().ChangeTargetEquiptPart(gameObject, characterId, _shanZhiManager.GetPartDataByPartId(temp.ShouTaoId), false);
        JinxModeCompounder.sharedModeCompounder().ChangeTargetEquiptPart(gameObject, characterId, _shanZhiManager.GetPartDataByPartId(temp.KuZiId), false);
        JinxModeCompounder.sharedModeCompounder().ChangeTargetEquiptPart(gameObject, characterId, _shanZhiManager.GetPartDataByPartId(temp.XieZiId), false);
    }

    private void CheckSkin()
    {
        LuFeiData tempLuFeiData = JinxServiceFactory.SharedJinxServiceFactory().GetJinxRoleService().GetCharacterDefaultLuFei(string.Empty);
        // The role service's default skin data is applied to the same GameObject after the parts
        // are changed.
        ModelNodeAttrs.changeCharacterSkin(gameObject, tempLuFeiData);
    }

    #endregion
}
