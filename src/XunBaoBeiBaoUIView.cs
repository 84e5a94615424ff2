/*
 * Slider view whose methods each forward one argument to a single serialized component: a capacity
 * label, three floating value effects (up, down and beiBaoYiChuTeXiao), a fading progress tween
 * and a guide object. It holds no state of its own, so callers decide which values to show and
 * when.
 */
using BrireRel;
using UnityEngine;

public class XunBaoBeiBaoUIView : UISliderView
{
    [SerializeField]
    private UILabel _labCangKu;//cangKuLabel
    [SerializeField]
    private Transform upgradeTeXiaoParent;
    [SerializeField]
    private XunBaoTiLiTeXiao beiBaoUpTeXiao;
    [SerializeField]
    private XunBaoTiLiTeXiao beiBaoDownTeXiao;
    [SerializeField]
    private XunBaoTiLiTeXiao beiBaoYiChuTeXiao;
    [SerializeField]
    private TweenAlpha jinDuTweenAlpha;
    [SerializeField]
    private GameObject gobjGuide;

    public void EnableMaxCangKuTeXiao(bool enable)
    {
        // Toggling the component's enabled flag starts or stops its alpha tween; it does not show
        // or hide any object.
        jinDuTweenAlpha.enabled = enable;
    }

    /// <summary>
    /// 显示 XX / XX 背包容量
    /// </summary>
    public void SetCangKu(string text)
    {
        _labCangKu.SetTextEx(text);
    }

    public Transform GetUpgradeTeXiaoParent()
    {
        return upgradeTeXiaoParent;
    }

    //QQQ 背包容量+
    public void SetBeiBaoUpValue(long off)
    {
        // A plus sign is prefixed, so off 5 shows "+5".
        beiBaoUpTeXiao.ShowTiLiTeXiao($"+{off}");
    }

    public void ShowBeiBaoUpValueTeXiao(bool show)
    {
        beiBaoUpTeXiao.SetActiveEx(show);
    }

    //QQQ 背包容量-
    public void SetBeiBaoDownValue(long off)
    {
        // No sign is added here: off -5 shows "-5", while a positive off would show with no minus.
        beiBaoDownTeXiao.ShowTiLiTeXiao($"{off}");
    }

    public void ShowBeiBaoDownValueTeXiao(bool show)
    {
        beiBaoDownTeXiao.SetActiveEx(show);
    }

    public void SetBeiBaoYiChuValue(int off)
    {
        beiBaoYiChuTeXiao.ShowTiLiTeXiao($"{off}");
    }

    public void ShowBeiBaoYiChuTeXiao(bool show)
    {
        beiBaoYiChuTeXiao.SetActiveEx(show);
    }

    public void ShowGuide(bool show)
    {
        gobjGuide.SetActiveEx(show);
    }
}
