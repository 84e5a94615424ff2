/*
 * Picks which language-specific title logo the home screen shows. RefreshLogo hides all four
 * logos, then shows exactly one only while newbie guide step 0 has not yet occurred. After that
 * step, every logo stays hidden.
 */
using UnityEngine;

/// <summary>
/// Used for controlling the actions of respective logos for different languages.
/// </summary>
public class HomeLogControl : MonoBehaviour
{
    [SerializeField] private GameObject logo_cn;
    [SerializeField] private GameObject logo_en;
    [SerializeField] private GameObject logo_jp;
    [SerializeField] private GameObject logo_cn_new;
    public void RefreshLogo()
    {
        // Every logo is reset first, so a logo from an earlier language or guide state never stays
        // visible.
        logo_jp.SetActive(false);
        logo_en.SetActive(false);
        logo_cn_new.SetActive(false);
        logo_cn.SetActive(false);

        if (!JinxServiceFactory.SharedJinxServiceFactory().GetNewbieGuideService().IsGuideOccured(0))
        {
            switch (GameLanguageIP.sysLanguage)
            {
                // Japanese gets its own logo, and "Chinese", "Chines" and "def_cn" all show
                // logo_cn. Any other language string, including unknown ones, falls back to the
                // English logo.
                case "Japanese":
                    logo_jp.SetActive(true);
                    break;
                case "Chinese":
                case "Chines":
                    logo_cn.SetActive(true);
                    break;
                case "def_cn":
                    logo_cn.SetActive(true);
                    break;
                default:
                    logo_en.SetActive(true);
                    break;
            }
        }
    }

}
