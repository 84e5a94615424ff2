/*
 * Reads four per-character owned counts from the role service, writes each to its label in the
 * view, and returns their sum.
 */
using BrireRel;
using UnityEngine;

[RequireComponent(typeof(LuFeiItemJiShuUIView))]
public class LuFeiItemJiShuUIViewModel : ViewModeBase<LuFeiItemJiShuUIView>
{
    RoleService roleService
    {
        get
        {
            return JinxServiceFactory.SharedJinxServiceFactory().GetJinxRoleService();
        }
    }

    public int RefreshOwnCount( string characterId)
    {
        int ownCount = roleService.GetUIOwnLuFeiCount( characterId);
        int zuiOwnCount = roleService.GetUIOwnLuFeiZuiCount( characterId);
        int yanOwnCount = roleService.GetUIOwnLuVelveRenCount( characterId);
        int yyOwnCount = roleService.GetUIOwnLuFeiYYCount( characterId);
        mUIView.SetLuFeiCount(ownCount);
        mUIView.SetLuFeiZuiCount(zuiOwnCount);
        mUIView.SetLuVelveRenCount(yanOwnCount);
        mUIView.SetLuFeiYYCount(yyOwnCount);
        // For example, counts of 3, 1, 0 and 2 show on the four labels and the method returns 6.
        return ownCount+zuiOwnCount+yanOwnCount+yyOwnCount;
    }
}
