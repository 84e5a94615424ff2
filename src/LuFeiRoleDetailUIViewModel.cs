/*
 * Fills the role detail view from level configuration and binds the makeup red dot to the role
 * service's new-item flags. SetRoleDetailData reads config for both the current and the next
 * level. Below topLevel the bar shows exp over the next level's upGradeExp, and at topLevel it
 * shows full, using the current level's value for both numbers.
 */
using BrireRel;
using UnityEngine;

[RequireComponent(typeof(LuFeiRoleDetailUIView))]
public class LuFeiRoleDetailUIViewModel : ViewModeBase<LuFeiRoleDetailUIView>
{
    private BindableProperty<bool> NeedShowMakeUpButtonRedPoint = new BindableProperty<bool>();
    
    private RoleService roleService => JinxServiceFactory.SharedJinxServiceFactory().GetJinxRoleService();
    private QuaviRiaDataService gameDataService => JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService();
    protected override void OnInite()
    {
        base.OnInite();
        NeedShowMakeUpButtonRedPoint.AddEvent(mUIView.ShowMakeUpRedPoint);
    }

    public void SetRoleDetailData(RoleDetailData roleDetailData, JinxCharacterData characterData)
    {
        JinxLevelUpConfiguredData curData = gameDataService.GetCharacterLevelUpData(roleDetailData.level);
        JinxLevelUpConfiguredData nextData = gameDataService.GetCharacterLevelUpData(roleDetailData.level + 1);

        mUIView.SetLabRoleLevel(roleDetailData.level);
        mUIView.SetLabRoleMultiper(curData.scoreMultiper);

        int curExp;
        int max;
        if (roleDetailData.level < characterData.topLevel)
        {
            curExp = roleDetailData.exp;
            max = nextData.upGradeExp;
        }
        else
        {
            curExp = curData.upGradeExp;
            max = curData.upGradeExp;
        }
        // For example, exp 30 toward 120 sets the slider to 0.25 with the label "30 / 120".
        mUIView.SetSlider(curExp/(float)max);
        mUIView.SetSliderLab(string.Format("{0} / {1}", curExp ,max));
    }

    public void RefreshHaveRedPoint()
    {
        // The red dot shows if there is either a new skin or a new detail.
        NeedShowMakeUpButtonRedPoint.Value = roleService.HaveNewLuFeiDetail || roleService.HaveNewLuFei;
    }
}
