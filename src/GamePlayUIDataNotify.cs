using UnityEngine;

/// <summary>
/// 此 类 保存中间类 数据,  比如 分数, 连击数, 金币数, 体力数, 暂停键, 暂停面板 的 数据
/// </summary>
public class GamePlayUIDataNotify : AbstractDataNotify<GamePlayUIDataNotify>
{
    public override void OnInitService()
    {
    }
}
