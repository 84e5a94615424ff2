/// <summary>
/// 按钮长按时的缩放动画（UIButtonCanvasRenderQueue 在按钮上找实现它的组件）
/// </summary>
public interface IUIButtonTween
{
    void StartTweenScale(bool isStart);
}
