/*
 * Displays one skill-upgrade row: the level, the current and next values with translated prefixes,
 * the price, a red dot, a guide highlight, and a swap between the upgrade button and the max
 * button. Each setter writes to one widget through the UIViewEx helpers.
 */
using UnityEngine;
using UnityEngine.UI;
using BrireRel;

public class XunBaoJiNengItemUIView : BrireRel.ViewBase
{
    #region Variable
    
    [SerializeField] protected UILabel labLevel;
    
    [SerializeField] protected UILabel labCurValue;
    [SerializeField] protected UILabel labNextValue;
    
    [SerializeField] protected UILabel labShengJiBtnPrice;
    [SerializeField] protected GameObject gobjShengJiBtnRedPoint;
    
    [SerializeField] protected GameObject gobjShengJiBtn;
    [SerializeField] protected GameObject gobjMaxBtn;

    [SerializeField] protected GameObject gobjGuideQuanQuan;

    #endregion

    #region Protected Function
    
    public void SetLabLevel(int level)
    {
        // For example, level 3 is shown as "Lv3".
        BrireRel.UIViewEx.SetTextEx(labLevel, string.Format("Lv{0}", level));
    }

    public void SetLabCurValue(string value)
    {
        // The label text is the translated "GongChang_CurLevel" entry, then ": ", then the value
        // passed in.
        BrireRel.UIViewEx.SetTextEx(labCurValue, JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage("GongChang_CurLevel") + ": " + value);
    }
    
    public void SetLabNextValue(string value)
    {
        BrireRel.UIViewEx.SetTextEx(labNextValue, JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage("GongChang_NextLevel") + ": " + value);
    }

    public void SetLabShengJiBtnPrice(int price)
    {
        BrireRel.UIViewEx.SetTextEx(labShengJiBtnPrice, price);
    }

    public void SetMaxStatus(bool isMax)
    {
        // The two buttons are always set to opposite states: at max level only the max button
        // shows, otherwise only the upgrade button shows.
        BrireRel.UIViewEx.SetActiveEx(gobjShengJiBtn, !isMax);
        BrireRel.UIViewEx.SetActiveEx(gobjMaxBtn,isMax);
    }

    public void ShowRedPoint(bool show)
    {
        BrireRel.UIViewEx.SetActiveEx(gobjShengJiBtnRedPoint, show);
    }

    public void ShowGobjGuideQuanQuan(bool show)
    {
        BrireRel.UIViewEx.SetActiveEx(gobjGuideQuanQuan, show);
    }

    #endregion
}
