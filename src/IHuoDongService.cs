/*
 * Declares event control: a config update, name, start and end times, state queries such as
 * unlocked or not started, clearing, pool item rules as a string-to-int map, and a
 * HuoDongXiongType.
 */
using System;
using System.Collections.Generic;

public interface IHuoDongService
{
    HuoDongRoleConfig HuoDongRoleConfig { get; }
    void UpdateHuoDongConfig(HuoDongConfig.Config config);
    string GetEventName();
    DateTime StartActiveTime();
    DateTime EndActiveTime();
    bool CanActiveEvent();
    bool IsNotStartActiveEvent();
    bool IsActiveEvent();
    DateTime GetActiveTime();
    bool IsUnlock();
    void ClearEvent();
    bool IsRealEnd();
    Dictionary<string, int> PoolItemRules();
    HuoDongXiongType GetHuoDongXiongType();
  
}
