/*
 * Extends the currency manager so labHuanHuaCount shows a card count pushed from HuoBiDataService.
 */
using UnityEngine;
using BrireRel;

public class ZuoLuoHuoBiManager : ZBHuoBiManager
{
    [SerializeField]
    protected UILabel labHuanHuaCount;
    public override void InitHuoBiManager()
    {
        base.InitHuoBiManager();
        HuoBiDataService.RegisterUI2HuanHuaCardCount(SetLabHuanHuaCount, true);
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
        // Unregisters the same method that InitHuoBiManager registered, so the service stops
        // calling into a destroyed label.
        HuoBiDataService.UnregisterUI2HuanHuaCardCount(SetLabHuanHuaCount);
    }

    private void SetLabHuanHuaCount(int sum)
    {
        BrireRel.UIViewEx.SetTextEx(labHuanHuaCount, sum);
    }
}
