/*
 * Base behaviour for a tier title row: works out whether the config's reward has been claimed and
 * shows or hides a detail block with a localized title. RechargeRewardIsGot is set here and read
 * by subclasses.
 */
using UnityEngine;
using BrireRel;

public class RechargeLevelTittleBgBase : MonoBehaviour
{
    [SerializeField] private UILabel labTittle;
    [SerializeField] private GameObject gobjShowDetail;

    protected bool RechargeRewardIsGot;

    public virtual bool RefreshTitleBg(ChangQiLeiChongConfig data)
    {
        string isGot = "";
        string Id = JinxServiceFactory.SharedJinxServiceFactory().GetJinxUserInfoService().GetJinxUserId();
        // With no user ID, or an ID of "-1", isGot stays "" and the reward counts as not claimed.
        if(!string.IsNullOrEmpty(Id) && !"-1".Equals(Id))
        {
            isGot = JinxServiceFactory.SharedJinxServiceFactory().GetLeiChongDataManager().
                GetIsGotLeiChongReward(data.UniqueId);

            // The stored value goes through JieFaLaoZi, then the user ID and the JieFaLaoZi form
            // of UniqueId are removed; only an exact "YiLingQu" left over counts as claimed.
            isGot = isGot.JieFaLaoZi().Replace(Id, "").Replace(data.UniqueId.JieFaLaoZi(), "");
        }

        RechargeRewardIsGot = isGot == "YiLingQu";

        return RechargeRewardIsGot;
    }

    public void RefreshDetail(bool canShowDetail, string TitleNameKey)
    {
        // When hidden, the title label is left as it was.
        if (!canShowDetail)
        {
            gobjShowDetail.SetActive(false);
            return;
        }

        gobjShowDetail.SetActive(true);

        string Name = JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage(TitleNameKey);

        labTittle.SetTextEx(Name);
    }
}
