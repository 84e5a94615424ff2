/*
 * Stamina UI view holding the value label, the up and down change effects, the have/empty button
 * objects and two guide objects, all driven by view-models through these setters. Both effects
 * start hidden, and callers set their text before showing them.
 */
using UnityEngine;
using BrireRel;

public class XunBaoTiLiUIView : UISliderView
{
    [SerializeField]
    private UILabel labTiLiZhi;
    [SerializeField]
    private Transform upgradeTeXiaoParent;

    [SerializeField]
    private XunBaoTiLiTeXiao tiLiUpTeXiao;
    [SerializeField]
    private XunBaoTiLiTeXiao tiLiDownTeXiao;
    [SerializeField]
    private GameObject gobjHaveTiLi;
    [SerializeField]
    private GameObject gobjEmptyTiLi;
    [SerializeField]
    private GameObject gobjTiLiGuide;
    [SerializeField]
    private GameObject gobjFuMoGuide;

    protected override void DoInitialize()
    {
        tiLiUpTeXiao.SetActiveEx(false);
        tiLiDownTeXiao.SetActiveEx(false);
    }

    public void ChangeFuMoBtnState(bool isEmpty)
    {
        gobjHaveTiLi.SetActive(!isEmpty);
        // Exactly one of the two objects is active at a time.
        gobjEmptyTiLi.SetActive(isEmpty);
    }

    public void SetTiLiUpValue(int off)
    {
        // Up text gets an explicit plus sign, so 5 becomes "+5".
        tiLiUpTeXiao.ShowTiLiTeXiao(string.Format("+{0}", off));
    }

    public void ShowTiLiUpValueTeXiao(bool show)
    {
        tiLiUpTeXiao.SetActiveEx(show);
    }
    
    public void SetTiLiDownValue(int off)
    {
        // No sign is added here, so a negative value such as -3 shows "-3" from its own sign.
        tiLiDownTeXiao.ShowTiLiTeXiao(string.Format("{0}", off));
    }
    
    public void ShowTiLiDownValueTeXiao(bool show)
    {
        tiLiDownTeXiao.SetActiveEx(show);
    }

    public void SetLabTiLiZhi(string text) {
        labTiLiZhi.SetTextEx(text);
    }

    public Transform GetUpgradeTeXiaoParent() {
        return upgradeTeXiaoParent;
    }

    public void ShowTiLiGuide(bool show)
    {
        gobjTiLiGuide.SetActiveEx(show);
    }

    public void ShowFuMoGuide(bool show)
    {
        gobjFuMoGuide.SetActiveEx(show);
    }
}
