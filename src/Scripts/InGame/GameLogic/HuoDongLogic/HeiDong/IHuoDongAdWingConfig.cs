using JinxRichEnd;
using JinxSteal;
using UnityEngine;
using WXB;


public interface IHuoDongAdWingConfig
{
    string HuoBiGoodsId { get; }
    string HuoBiCount { get; }
    void RefreshNextOpenHuoDongNeedShowADWing();
    void DoAdWingDaoJiShi(double unscaledDeltaTime);
}
