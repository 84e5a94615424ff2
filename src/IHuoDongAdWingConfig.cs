/*
 * Exposes the HuoBi goods id and count as strings, a refresh hook, and a tick that takes unscaled
 * delta time.
 */
using UnityEngine;


public interface IHuoDongAdWingConfig
{
    string HuoBiGoodsId { get; }
    string HuoBiCount { get; }
    void RefreshNextOpenHuoDongNeedShowADWing();
    void DoAdWingDaoJiShi(double unscaledDeltaTime);
}
