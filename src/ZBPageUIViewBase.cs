/*
 * Drives a page's UI widgets: a count label, open and close buttons, model anchors and a ShiChuan
 * panel with its title and button parent. The open state slides the right-top slot with a short
 * tween kept in rightTop, which each toggle replaces and OnDestroy kills, while the pad layout
 * hides both buttons and places the slot directly.
 */
using DG.Tweening;
using BrireRel;
using UnityEngine;

public class ZBPageUIViewBase : ViewBase
{
    [SerializeField] protected GameObject OpenButton;

    [SerializeField] protected GameObject CloseButton;

    //右上角插槽，当关闭打开战斗核心界面时会有动画效果
    [SerializeField] protected Transform TransRightTop;

    [SerializeField] protected UILabelModel labOwnCount;

    [SerializeField] protected Transform ModelPoint;
	
	[SerializeField]private Transform ShiChuanModelPoint;
	
	[SerializeField]private GameObject ShiChuanPaPa;

	[SerializeField]private UILabel ShiChuanTital;

	[SerializeField]private Transform ShiChuanBraButtonParent;

    private Sequence myTweens;

    private Tweener rightTop;

    public Transform GetModelPoint()
    {
        return ModelPoint;
    }
	
	public Transform GetJinxShiChuanModelPoint()
    {
        return ShiChuanModelPoint;
    }

	public Transform GetShiChuanBraButtonParent()
    {
        return ShiChuanBraButtonParent;
    }

	public void ShowShiChuan(bool show)
    {
        ShiChuanPaPa.SetActiveEx(show);
    }

    public void SetOwnCount(int own, int total)
    {
        // For own 3 and total 10 the label text is "3[FFFFFF80] / 10".
        labOwnCount.SetText($"{own}[FFFFFF80] / {total}");
    }

    public void SetIsPadStatus()
    {
        OpenButton.SetActiveEx(false);
        CloseButton.SetActiveEx(false);

        if (TransRightTop != null)
        {
            // Same x as the open position in SetOpenStatus, but set at once without a tween.
            TransRightTop.localPosition = new Vector3(-220, 0, 0);
        }
    }

    public void SetOpenStatus(bool isOpen)
    {
        OpenButton.SetActiveEx(!isOpen);
        CloseButton.SetActiveEx(isOpen);

        if (rightTop != null)
        {
            // Passing true finishes the running move at its target before the new one is created.
            rightTop.Kill(true);
            rightTop = null;
        }
        if (TransRightTop != null)
        {
            // Slides over 0.1 seconds to x -220 when open and to 0 when closed.
            rightTop = TransRightTop.DOLocalMoveX(isOpen ? -220 : 0, 0.1f);
        }
    }
	
	public void SetShiChuanTital(string tital)
    {
        ShiChuanTital.SetTextEx(tital);
    }

    protected virtual void OnDestroy()
    {
        if (rightTop != null)
        {
            rightTop.Kill();
            rightTop = null;
        }
    }
}
