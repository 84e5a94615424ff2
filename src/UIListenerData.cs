/// <summary>
/// 界面监听的全局数据（暂停状态）
/// </summary>
public class UIListenerData : AbstractDataNotify<UIListenerData>
{
    /// <summary>
    /// Nothing to set up here; the pause flag is initialized where it is declared.
    /// </summary>
    public override void OnInitService()
    {
    }

    public BaseData<bool> GameisPause = new BaseData<bool>(true, false);  //整个游戏的暂停状态
}
