/*
 * Fills one row of a ranking list: rank badges and rank text, a coloured result label, gender and
 * rank type sprites, self markers and three background objects. Each setter touches only its own
 * widgets, so the caller combines them for each row.
 */
using BrireRel;
using UnityEngine;

public class RankItemUIView : ViewBase
{
    [SerializeField] GameObject SprOneBiaoZhi;
    [SerializeField] GameObject SprTwoBiaoZhi;
    [SerializeField] GameObject SprThreeBiaoZhi;
    [SerializeField] GameObject gobjSelfTag;
    [SerializeField] GameObject gobjSelfTips;
    [SerializeField] UILabel LabMingCi;
    [SerializeField] UILabel LabPlayerResult;
    [SerializeField] UISprite SprPlayerJinxGender;
    [SerializeField] GameObject gobjFixName;
    [SerializeField] UISprite SprRankType;
    [SerializeField] UISprite SprBg;
    [SerializeField] GameObject gobjSelfBg;
    [SerializeField] GameObject gobjWatchDogBg;
    [SerializeField] GameObject gobjOtherBg;


    public void SetRankType(string spriteName)
    {
        SprRankType.SetSpriteNameEx(spriteName);
    }

    public void ShowSelfTag(bool isSelf)
    {
        gobjSelfTag.SetActive(isSelf);
        gobjSelfTips.SetActive(isSelf);
    }

    public void SetMingCi(int order)
    {
        // Each badge matches one exact order, so ranks 1 to 3 show a badge and the number
        // together, while any other order shows no badge.
        SprOneBiaoZhi.SetActiveEx(order == 1);
        SprTwoBiaoZhi.SetActiveEx(order == 2);
        SprThreeBiaoZhi.SetActiveEx(order == 3);

        // Zero or below shows a localized string looked up by key instead of a number.
        if (order <= 0)
        {
            LabMingCi.SetTextEx(JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage("Event_EventDetailPage_NeedPlayEvent_Tips"));
        }
        else if (order >= 500)
        {
            LabMingCi.SetTextEx("500+");
        }
        else
        {
            LabMingCi.SetTextEx(order.ToStringEX());
        }
    }

    public void SetPlayerResult(string _result, Color32 color)
    {
        LabPlayerResult.SetTextEx(_result);
        LabPlayerResult.SetColorEx(color);
    }

    public void SetSprPlayerJinxGender(JinxGender gender)
    {
        SprPlayerJinxGender.SetGenderSprite(gender);
    }

    public void ShowFixNameBtn(bool needShow)
    {
        gobjFixName.SetActiveEx(needShow);
    }

    /// <summary>
    /// The three background toggles are independent; showing one does not hide the others.
    /// </summary>
    public void ShowSelfBg(bool needShow)
    {
        gobjSelfBg.SetActiveEx(needShow);

    }

    public void ShowWatchDogBg(bool needShow)
    {
        gobjWatchDogBg.SetActiveEx(needShow);

    }

    public void ShowOtherBg(bool needShow)
    {
        gobjOtherBg.SetActiveEx(needShow);
    }
}
