using BrireRel;

/// <summary>
/// 带按钮的 View，应用切到后台时处于暂停
/// </summary>
public class ViewBtn : ViewBase
{
    protected bool isPause;

    private void OnApplicationPause(bool pause)
    {
        isPause = pause;
    }
}
