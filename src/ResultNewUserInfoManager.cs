/*
 * Fills the result screen's user block with the local user's icon, nickname, gender and YueKa
 * status. InitUserInfo reads the user info JSON. Two of its steps each sit in their own try block,
 * so a failure falls back to a default icon and empty name, or to YueKaState.None, and the rest
 * still runs.
 */
using System;
using LitJson;
using BrireRel;
using UnityEngine;

public class ResultNewUserInfoManager : MonoBehaviour
    {
    [SerializeField] private UserIconUIViewModel UserIconUi;
    [SerializeField] private NickNameItemUIViewModel NickNameVM;
    [SerializeField] UISprite SprPlayerJinxGender;
    [SerializeField] UISprite UserIconBg;

    private GameStatisticsService mGameStatistics =>
        JinxServiceFactory.SharedJinxServiceFactory().GetGameStatisticsService();

    private YueKaDataManager yueKaManager
    {
        get { return JinxServiceFactory.SharedJinxServiceFactory().GetYueKaDataManager(); }
    }
    public void InitUserInfo()
    {
        GoodsInfo goodsinfo;
        string nickname;

        try
        {
            // Reads picString and nickName from the JSON; any exception here selects the default
            // icon from GetMoRenICON(0) and an empty nickname.
            var data = JsonMapper.ToObject(JinxServiceFactory.SharedJinxServiceFactory()
                .GetJinxUserInfoService().GetJinxUserInfo());
            goodsinfo = SingleTon<GoodsConfigService>.ShareSingleTon.GetGoodsInfo(data["picString"].ToString());
            nickname = Core.Kernel.Cipher.Base64Ex.Decode(data["nickName"].ToString()).Replace("\n", "");
        }
        catch (Exception)
        {
            goodsinfo = SingleTon<GoodsConfigService>.ShareSingleTon.GetGoodsInfo(
                JinxServiceFactory.SharedJinxServiceFactory().GetUserIconDataService().GetMoRenICON(0));
            nickname = "";

        }
        
        // The same sprite name sets both the icon and its background; the background uses the
        // goods atlas type.
        UserIconUi.SetUserIcon(goodsinfo.spriteName, false, LayerEnum.Default);
        BrireRel_Extension.spriteName_UIAtlas(UserIconBg, goodsinfo.spriteName, goodsinfo.AtlasType);
        NickNameVM.SetNickName(nickname);

        // Here the gender icon color is looked up by the icon name.
        var genderName = mGameStatistics.GetGenderIconName(mGameStatistics.GetPlayerGender());
        SprPlayerJinxGender.SetSpriteNameEx(genderName);
        SprPlayerJinxGender.SetColorEx(mGameStatistics.GetGenderIconColor(genderName));

        var yueKaStatus = YueKaState.None;
        try
        { 
            // The status stays None unless the user has a purchased card whose converted id,
            // stripped of its key and split on "_", ends in a segment that parses to 753.
            var tempYueKaId = JinxServiceFactory.SharedJinxServiceFactory().GetYueKaDataManager().GetCurYiGouMaiYueKaIdWhitoutTimesTiaoJian();
            if (!string.IsNullOrEmpty(tempYueKaId))
            {
                string miyao = JinxServiceFactory.SharedJinxServiceFactory().GetYueKaDataManager()
               .GetCurYiGouMaiYueKaIdMiYao();
                string[] assetsYK = tempYueKaId.LianHuaQingWenstr().Replace(miyao, "").Split("_");
                if (assetsYK[assetsYK.Length - 1].Parse() == 753)
                {
                    // The config key is the first two segments joined again with "_", plus this
                    // config value, passed through BoJiBan; for example, segments a, b, 753 give
                    // "a_b" followed by that value.
                    string CRC = JinxServiceFactory.SharedJinxServiceFactory().GetYueKaDataManager().GetConfigMiYao();
                    yueKaStatus = JinxServiceFactory.SharedJinxServiceFactory().GetYueKaDataManager()
                    .GetYueKaConfig((assetsYK[0] + "_" + assetsYK[1] + CRC).BoJiBan()).State;
                }
            }

        }
        catch (Exception)
        {
            // Any exception in the lookup, such as an id with only one segment, leaves the status
            // as None.
            yueKaStatus = YueKaState.None;
        }
        // The icon and the nickname get the same status so their decorations match.
        UserIconUi.SetYueKaStatus(yueKaStatus, false, LayerEnum.NGUI);
        NickNameVM.SetYueKaStatus(yueKaStatus);
    }
}
