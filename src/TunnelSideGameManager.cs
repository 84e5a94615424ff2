/*
 * Exposes a single flag; GetIsInTunnel just returns the serialized field, whatever the inspector
 * or other code has set.
 */
using UnityEngine;

/// <summary>
/// 玩家身上的隧道模式状态（SwitchLaneParticleTurner 在隧道里不做回身动作）。
/// 这份代码里没有进入隧道模式的入口，所以玩家始终不在隧道里。
/// </summary>
public class TunnelSideGameManager : MonoBehaviour
{
    public bool isInTunnel;

    public bool GetIsInTunnel()
    {
        return isInTunnel;
    }
}
