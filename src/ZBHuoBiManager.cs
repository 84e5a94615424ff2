/*
 * Keeps the coin and diamond labels in step with HuoBiDataService. It registers two handlers in
 * InitHuoBiManager and removes the same handlers in OnDestroy.
 */
using BrireRel;
using UnityEngine;

public class ZBHuoBiManager : MonoBehaviour
{
    [SerializeField]
    protected UILabel labCoinCount;
    [SerializeField]
    protected UILabel labDiamondCount;

    public virtual void InitHuoBiManager()
    {
        // Registration happens only when something calls InitHuoBiManager, not automatically on
        // Awake or Start, so the labels stay unset until then.
        HuoBiDataService.RegisterUI2CoinCount(SetLabCoinsCount, true);
        HuoBiDataService.RegisterUI2DiamondCount(SetLabDiamondsCount, true);
    }

    protected virtual void OnDestroy()
    {
        HuoBiDataService.UnregisterUI2CoinCount(SetLabCoinsCount);
        HuoBiDataService.UnregisterUI2DiamondCount(SetLabDiamondsCount);
    }

    void SetLabCoinsCount(int sum)
    {
        labCoinCount.SetTextEx(sum);
    }

    void SetLabDiamondsCount(int sum)
    {
        labDiamondCount.SetTextEx(sum);
    }
}
