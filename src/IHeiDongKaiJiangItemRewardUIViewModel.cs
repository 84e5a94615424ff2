/*
 * Declares a pooled reward view model with an async fill, show, hide and return to pool.
 */
using System.Threading.Tasks;

public interface IHeiDongKaiJiangItemRewardUIViewModel
{
    Task SetRewardItem(HeiDongKaiJiangRewardData rewardData);
    void ReturnToPool();
    void ShowView(bool isRefreshData = true);
    void HideView();
}
