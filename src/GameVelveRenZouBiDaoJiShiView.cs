/*
 * Shows the remaining time with one decimal, formatted with the shared culture, so 3.14 appears as
 * "3.1".
 */
using BrireRel;
using UnityEngine;

public class GameVelveRenZouBiDaoJiShiView : UISliderView
{
    [SerializeField] private UILabel _labLeftTime;

    public void SetFenShuLab(float FenShu)
    {
        _labLeftTime.SetTextEx(FenShu.ToString("f1", JinxServerTimeServiceImpl.cultureInfo));
    }
}
