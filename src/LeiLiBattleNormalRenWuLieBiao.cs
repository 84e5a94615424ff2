/// <summary>
/// A LeiLiBattleRenWuLieBiaoBase whose items are built from the ~~LeiliBattleRenwuNormal resource
/// path.
/// </summary>
public class LeiLiBattleNormalRenWuLieBiao : LeiLiBattleRenWuLieBiaoBase<LeiLiBattleRenWuItemUIViewModel>
{
    protected override string ItemModelPathName
    {
        get
        {
            return "UI/LeiLi/~~LeiliBattleRenwuNormal";
        }
    }
}
