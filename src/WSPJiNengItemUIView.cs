/*
 * Skill-item view that writes the level, the current and next values, and the upgrade price into
 * labels, and spawns the upgrade effect.
 */
using UnityEngine;
using BrireRel;

public class WSPJiNengItemUIView : WSPJiNengItemUIViewBase
{
    [SerializeField]
    protected UILabel labLevel;
    [SerializeField]
    protected UILabel labCurValue;
    [SerializeField]
    protected UILabel labNextValue;
    [SerializeField]
    protected UILabel labShengJiBtnPrice;

    [SerializeField]
    private Transform UpgradeTeXiaoParent;

    public void SetLabShengJiBtnPrice(int price)
    {
        labShengJiBtnPrice.SetTextEx(price);
    }

    public void SetLabLevel(int level)
    {
        // Level 5 is shown as "Lv5".
        labLevel.SetTextEx(string.Format("Lv{0}", level));
    }

    public void SetLabCurValue(string value)
    {
        // Prefixes the value with localized text for key GongChang_CurLevel followed by ": ".
        labCurValue.SetTextEx(JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage("GongChang_CurLevel") + ": " +  value); 
    }

    public void SetLabNextValue(string value)
    {
        labNextValue.SetTextEx(JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage("GongChang_NextLevel") + ": " + value);
    }

    public void PlayUpgradeTeXiao()
    {
        // The effect is spawned under UpgradeTeXiaoParent.
        WSPJiNengShengJiEffect.StartShowEffect(UpgradeTeXiaoParent);
    }

}
