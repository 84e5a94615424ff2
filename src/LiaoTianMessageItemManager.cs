/*
 * Fills one recycled chat row from the data manager's list at DataIndex. Own messages use the
 * local player's profile and other messages use the profile carried in the message. Names are
 * Base64-decoded, stripped of newlines and shaped when Arabic. The membership state shown beside
 * icon and name comes from a config lookup keyed by a hashed id, and a click forwards the row's
 * message to the callback set by SetOnClickCallback.
 */
using System;
using BrireRel;
using UnityEngine;

public class LiaoTianMessageItemManager : LooperListItem
{
    [SerializeField]
    private LiaoTianMessageItemUIView otherMessageUi;

    private Action<LiaoTianMessage> mOnClickItem;
    
    private LiaoTianMessage curMessageData;
    
    private LiaoTianDataManager dataManager => JinxServiceFactory.SharedJinxServiceFactory().GetChatRoomDataManager();
    /// <summary>
    /// Read again on each access, so rows always see the data manager's current live list.
    /// </summary>
    private System.Collections.Generic.List<LiaoTianMessage> msgList => dataManager.GetMsgs();



    public override void RefreshItem()
    {
        // The list is newest first, so DataIndex 0 is the latest message, and the index must be
        // below the list's count.
        curMessageData = msgList[DataIndex];
        otherMessageUi.SetSendTime(curMessageData.SendTime);
        otherMessageUi.SetLineStatus(curMessageData.IsSelf);
        
        otherMessageUi.SetMessageContext(curMessageData);

        if (curMessageData.IsSelf)
        {
            SetSelfExtraData();
        }
        else
        {
            // Rows for other players take the channel and profile from the message itself.
            SetOtherExtraData(curMessageData.UserInfo, curMessageData.Channel);
        }
    }

    public override bool IsLimitItem()
    {
        // True for index 999, the last slot the capped list can hold.
        return DataIndex == LiaoTianDataManager.LimitMsgCount - 1;
    }

    public override bool IsLastItem()
    {
        return DataIndex == msgList.Count - 1;
    }

    public void SetOnClickCallback(Action<LiaoTianMessage> onClickItem)
    {
        mOnClickItem = onClickItem;
    }

    public override void SetUIWidgetAnchors(Transform target, int offset)
    {
        otherMessageUi.SetUIWidgetAnchors(target, offset);
    }

    private void SetOtherExtraData(LiaoTianPlayerInfoDetail playerInfoDetail, SunnyChannel channel)
    {
        otherMessageUi.SetChannel(channel, false);
        otherMessageUi.SetUserIcon(playerInfoDetail.PicString);
        string rname = Core.Kernel.Cipher.Base64Ex.Decode(playerInfoDetail.NickName).Replace("\n", "");
        if (ArabicCharChecker.IsArabicText(rname))
        {
            rname = ArabicSupport.ArabicFixer.Fix(rname, false, false);
        }
        otherMessageUi.SetNickName(rname);

        string yueKaMiYao = JinxServiceFactory.SharedJinxServiceFactory().GetYueKaDataManager().GetConfigMiYao();
        var yueKaConfig = JinxServiceFactory.SharedJinxServiceFactory().GetYueKaDataManager()
            .GetYueKaConfig(QiaoGeNiuBi.BoJiBan(playerInfoDetail.YueKaId + yueKaMiYao));

        // A missing config falls back to the enum's zero value.
        YueKaState state = yueKaConfig != null ? yueKaConfig.State : 0;
        otherMessageUi.SetYueKaStatus(state);
        otherMessageUi.CheckUserInfoBtnBoxCollider();
    }

    private void SetSelfExtraData()
    {
        otherMessageUi.SetChannel(AppConstant.SunnyChannel, true);
        // These defaults stay when the user info is empty or lacks fields.
        string nickName = "Alex";
        string icon = JinxServiceFactory.SharedJinxServiceFactory().GetUserIconDataService().GetMoRenICON();
        YueKaState state = YueKaState.None;

        try
        {
            var jinxUserInfoService = JinxServiceFactory.SharedJinxServiceFactory().GetJinxUserInfoService();
            var userInfo = jinxUserInfoService.GetJinxUserInfo();
            if (!string.IsNullOrEmpty(userInfo))
            {
                var jd = LitJson.JsonMapper.ToObject(userInfo);
                {
                    if (jd["nickName"] != null)
                    {
                        nickName = Core.Kernel.Cipher.Base64Ex.Decode(jd["nickName"].ToString()).Replace("\n", "");
                        if (ArabicCharChecker.IsArabicText(nickName))
                        {
                            nickName = ArabicSupport.ArabicFixer.Fix(nickName, false, false);
                        }
                    }

                    if (jd["picString"] != null)
                    {
                        string picString = jd["picString"].ToString();
                        if (!string.IsNullOrEmpty(picString))
                        {
                            // Only icon names starting with "a" replace the default icon.
                            if (picString.StartsWith("a"))
                            {
                                icon = picString;
                            }
                        }
                    }

                    string curYueKaId = JinxServiceFactory.SharedJinxServiceFactory().GetYueKaDataManager()
                        .GetCurYiGouMaiYueKaIdWhitoutTimesTiaoJian();
                    if (!string.IsNullOrEmpty(curYueKaId))
                    {
                        var yueKaMiYao = JinxServiceFactory.SharedJinxServiceFactory().GetYueKaDataManager()
                            .GetCurYiGouMaiYueKaIdMiYao();
                        // The LianHuaQingWenstr result has yueKaMiYao removed and is split on
                        // underscores. For example, "A_B_753" gives three parts, the last parses
                        // to 753, and the lookup key is built from "A_B" plus the config key.
                        var id = QiaoGeNiuBi.LianHuaQingWenstr(curYueKaId).Replace(yueKaMiYao, "").Split("_");
                        // Only this last-segment value leads to a config lookup; any other value
                        // leaves the state at None.
                        if (IntTool.Parse(id[id.Length - 1]) == 753)
                        {
                            string yueKaMiYao2 = JinxServiceFactory.SharedJinxServiceFactory().GetYueKaDataManager()
                                .GetConfigMiYao();
                            var yueKaConfig = JinxServiceFactory.SharedJinxServiceFactory().GetYueKaDataManager()
                                .GetYueKaConfig(QiaoGeNiuBi.BoJiBan(id[0] + "_" + id[1] + yueKaMiYao2));
                            state = yueKaConfig.State;
                        }
                    }
                }
            }
        }
        catch (Exception e)
        {
            // Any exception in the block, whether from JSON parsing, decoding or a lookup, resets
            // all three values and discards a nickname already read.
            nickName = "- -";
            icon = JinxServiceFactory.SharedJinxServiceFactory().GetUserIconDataService().GetMoRenICON();
            state = YueKaState.None;
        }


        otherMessageUi.SetUserIcon(icon);
        otherMessageUi.SetNickName(nickName);
        otherMessageUi.SetYueKaStatus(state);
        otherMessageUi.CheckUserInfoBtnBoxCollider();
    }

    private void OnClickItem()
    {
        Debug.Log("sadlfkj");
        mOnClickItem?.Invoke(curMessageData);
    }
}
