/*
 * A guide popup that highlights one of three screen areas and shows matching localized text, both
 * picked by guide index 10, 11 or 12. The caller sets the text, the highlight and the button
 * callback through separate methods. The button passes the stored index back to the caller's
 * callback.
 */
using UnityEngine;

public class JinxEventGuideWindows : WindowBase
{
    //活动的引导
    [SerializeField]
    private GameObject ProcessGuide;
    //添加条目的引导
    [SerializeField]
    private GameObject addItemsGuide;
    //排行榜的引导
    [SerializeField]
    private GameObject RankGuide;



    /// <summary>
    /// Set together with GuideIndex by SetGuideButtonFunc and invoked by ClickButton, so the caller
    /// gets back the index it registered.
    /// </summary>
    System.Action<int> callfun;
    int GuideIndex = 0;

    public void SetGuideInfoText(int _index)
    {
        Setinfo(GetGuideIntro(_index));
    }

    public void SetGuideInfoIcon(string _SprName)
    {
        SetInfoSpr(_SprName);
    }
    public void SetGuideButtonFunc(int _index, System.Action<int> _callfun)
    {
        GuideIndex = _index;
        callfun = _callfun;
    }

    public override void ClickButton()
    {
        base.ClickButton();
        // Base click handling always runs first; if no callback was registered the click does
        // nothing more.
        if(callfun!=null)
        callfun(GuideIndex);
    }

    /// <summary>
    /// 拿到引导文本
    /// </summary>
    /// <param name="_GuideIndex"></param>
    /// <returns></returns>
    private string GetGuideIntro(int _GuideIndex)
    {
        // Any index other than 10, 11 or 12 matches no case, so an empty string is returned and
        // shown.
        string _GuideText = "";
        switch (_GuideIndex)
        {
            //排行榜的引导
            case 10:
                // Each case looks up a fixed language key through the shared service factory, so
                // the text follows the current language setting.
                _GuideText = JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage("Guide_Game_Event_Rank");
                break;
            //添加条目的引导
            case 11:
                _GuideText = JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage("Guide_Game_Event_AdditionItems");
                break;
            //活动进度条的引导
            case 12:
                _GuideText =JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage("Guide_Game_Event_PrecessReward");
                break;
        }
        return _GuideText;
    }

    public void SetGuangquanShow(int _GuideIndex)
    {
        // Indices 10, 11 and 12 each turn on exactly one highlight and hide the other two, so
        // switching guides never leaves two showing; any other index, such as 0, hides all three.
        switch (_GuideIndex)
        {
            //排行榜的引导
            case 10:
                RankGuide.SetActive(true);
                addItemsGuide.SetActive(false);
                ProcessGuide.SetActive(false);
                break;
            //添加条目的引导
            case 11:
                RankGuide.SetActive(false);
                addItemsGuide.SetActive(true);
                ProcessGuide.SetActive(false);
                break;
            //活动进度条的引导
            case 12:
                RankGuide.SetActive(false);
                addItemsGuide.SetActive(false);
                ProcessGuide.SetActive(true);
                break;
            default:
                RankGuide.SetActive(false);
                addItemsGuide.SetActive(false);
                ProcessGuide.SetActive(false);
                break;
        }
    }
}
