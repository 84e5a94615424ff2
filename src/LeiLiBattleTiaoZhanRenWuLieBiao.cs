/// <summary>
/// A LeiLiBattleRenWuLieBiaoBase whose items are built from the ~~LeiliBattleRenwuSpe resource
/// path.
/// </summary>
public class LeiLiBattleTiaoZhanRenWuLieBiao : LeiLiBattleRenWuLieBiaoBase<LeiLiBattleRenWuItemUIViewModel>
{
    protected override string ItemModelPathName
    {
        get
        {
            return "UI/LeiLi/~~LeiliBattleRenwuSpe";
        }
    }
}
