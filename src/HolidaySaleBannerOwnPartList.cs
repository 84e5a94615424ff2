/*
 * Marks which rewards in a sale bundle the player already owns and reports whether the bundle can
 * still be bought. RefreshOwnPartList walks the rewards once: outfit parts update the toggle for
 * their part type through SetToggle, pose rewards update the pose toggle, and any owned one makes
 * the result false.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class HolidaySaleBannerOwnPartList : MonoBehaviour
{
    [SerializeField]
    private ToggleUIView FaXing;
    [SerializeField]
    private ToggleUIView YiFu;
    [SerializeField]
    private ToggleUIView KuZi;
    [SerializeField]
    private ToggleUIView ShouTao;
    [SerializeField]
    private ToggleUIView XieZi;
    [SerializeField]
    private ToggleUIView Pose;

    public bool RefreshOwnPartList(List<JinxReward> rewards)
    {
        bool theCanBuy = true;
        // An empty list returns true, and toggles for part types absent from the list keep their
        // previous state.
        for (int i = 0, l = rewards.Count; i < l; i++)
        {
            var reward = rewards[i];
            // Types starting with none of "e", "h" or "Pose_e" are ignored and cannot block
            // buying.
            if (reward.rewardType.StartsWith("e") || reward.rewardType.StartsWith("h"))
            {
                var curPartItem = JinxServiceFactory.SharedJinxServiceFactory().GetShanZhiDataService().GetPartDataByPartId(reward.rewardType);
                SetToggle(curPartItem.PartType, curPartItem.IsOwnForSort);
                if (curPartItem.IsOwnForSort)
                {
                    theCanBuy = false;
                }
            }
            else if (reward.rewardType.StartsWith("Pose_e"))
            {
                var userId = JinxServiceFactory.SharedJinxServiceFactory().GetJinxUserInfoService().GetJinxUserId();
                var idStr = "";
                // With an empty user id or "-1", idStr stays empty, so the pose counts as not
                // owned.
                if (!string.IsNullOrEmpty(userId) && !"-1".Equals(userId))
                {
                    var thekey = FaLaoHuHang.JiaFaLao(reward.rewardType + userId);
                    idStr = JinxServiceFactory.SharedJinxServiceFactory().GetShanZhiDataService().IsGotShanZhiPose(thekey);
                    // The stored value is decoded and the user id stripped so it can be compared
                    // with the bare reward type.
                    idStr = FaLaoHuHang.JieFaLaoZi(idStr).Replace(userId, "");
                }
                var theIsOwn = idStr.Equals(reward.rewardType);
                Pose.Toggle(theIsOwn);
                if (theIsOwn)
                {
                    theCanBuy = false;
                }
            }
        }

        return theCanBuy;
    }

    void SetToggle(ZBPartType partType, bool isOwn)
    {
        // Part types other than these five change no toggle.
        switch (partType)
        {
            case ZBPartType.YiFu:
                YiFu.Toggle(isOwn);
                break;
            case ZBPartType.ShouTao:
                ShouTao.Toggle(isOwn);
                break;
            case ZBPartType.KuZi:
                KuZi.Toggle(isOwn);
                break;
            case ZBPartType.XieZi:
                XieZi.Toggle(isOwn);
                break;
            case ZBPartType.FaXing:
                FaXing.Toggle(isOwn);
                break;
        }
    }

}
