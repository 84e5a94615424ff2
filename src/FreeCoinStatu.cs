// 免费金币的领取状态（FreeCoinHomeButtonViewModel.CangetFreecoin，FreeCoinWindowViewModel 按它刷新领取按钮）
public enum FreeCoinStatu
{
    /// <summary>
    /// CanGet is value 0, so an unassigned FreeCoinStatu field reads as CanGet.
    /// </summary>
    CanGet,
    DaoJiShi,
    Finish,
}
