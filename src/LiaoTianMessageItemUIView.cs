/*
 * Shows one chat row. It forwards icon, name and membership state to child view models and shows
 * one of two divider lines for own or other messages. It also lights one channel marker and shows
 * the text body only for text messages.
 */
using BrireRel;
using UnityEngine;
using UnityEngine.UI;

public class LiaoTianMessageItemUIView : ViewBase
{
    [SerializeField]
    private UserIconUIViewModel playerIconVM;

    [SerializeField]
    private NickNameItemUIViewModel nickNameVM;

    [SerializeField]
    private LiaoTianTextMessageItemUIViewModel liaoTianTextMessageVm;

    [SerializeField]
    private MyButton userInfoBtn;

    [SerializeField]
    UILabel labSendTime;

    [SerializeField]
    private GameObject gobjSelfLine;

    [SerializeField]
    private GameObject gobjOtherLine;

    [SerializeField]
    private GameObject gobjIOSChannel;

    [SerializeField]
    private GameObject gobjAndroidChannel;

    [SerializeField]
    private GameObject gobjGMChannel;
    
    
    public void SetUserIcon(string iconName)
    {
        playerIconVM.SetUserIcon(iconName, false, LayerEnum.Default);
    }

    public void SetNickName(string nickname)
    {
        nickNameVM.SetNickName(nickname);
    }

    public void SetYueKaStatus(YueKaState state)
    {
        // The membership state goes to both the icon and the name; the icon badge uses the NGUI
        // layer while the icon itself uses Default.
        playerIconVM.SetYueKaStatus(state, false, LayerEnum.NGUI);
        nickNameVM.SetYueKaStatus(state);
    }

    public void CheckUserInfoBtnBoxCollider()
    {
        userInfoBtn.CheckBoxCollider();
    }
    
    public void SetSendTime(string sendTime)
    {
        labSendTime.SetTextEx(sendTime);
    }

    public  void SetLineStatus(bool isSelf)
    {
        gobjSelfLine.SetActiveEx(isSelf);
        gobjOtherLine.SetActiveEx(!isSelf);
    }

    public void SetChannel(SunnyChannel channel, bool isSelf)
    {
        // All three markers are cleared first, so a recycled row never keeps the previous
        // message's marker.
        gobjIOSChannel.SetActiveEx(false);
        gobjAndroidChannel.SetActiveEx(false);
        gobjGMChannel.SetActiveEx(false);
        switch (channel)
        {
            case SunnyChannel.TapTap:
            case SunnyChannel.Google:
            case SunnyChannel.TapTap_Global:
            case SunnyChannel.Mooncake_Android_Global:
            case SunnyChannel.Mooncake_Android_Qoo:
                gobjAndroidChannel.SetActiveEx(true);
                break;
            case SunnyChannel.iOS:
            case SunnyChannel.iOS_Global:
            case SunnyChannel.Mooncake_iOS_Global:
                gobjIOSChannel.SetActiveEx(true);
                break;
            // Any channel outside the two listed groups gets the third marker, and for the
            // player's own messages it also calls GameGate's ShowYouCHEATme.
            default:
                gobjGMChannel.SetActiveEx(true);
                if (isSelf)
                {
                    GameGate.sharedInstance.ShowYouCHEATme("XiuSunnyChannelEditor");
                }
                break;
        }
    }

    public void SetUIWidgetAnchors(Transform target, int offset)
    {
        liaoTianTextMessageVm.SetUIWidgetAnchors(target, offset);
    }

    public void SetMessageContext(LiaoTianMessage data)
    {
        // The body is hidden first, so image, audio, video, location, file and unknown messages
        // leave it empty, also on a reused row.
        liaoTianTextMessageVm.HideView();
        switch (data.MsgType)
        {
            case LiaoTianMessageType.Unknow:
                break;
            case LiaoTianMessageType.Text:
                liaoTianTextMessageVm.ShowView();
                // A Text-typed message must be a LiaoTianTextMessage or a subclass of it, or this
                // cast throws.
                liaoTianTextMessageVm.SetMessageItem((LiaoTianTextMessage) data, data.IsSelf);
                break;
            case LiaoTianMessageType.Image:
                break;
            case LiaoTianMessageType.Audio:
                break;
            case LiaoTianMessageType.Video:
                break;
            case LiaoTianMessageType.Location:
                break;
            case LiaoTianMessageType.File:
                break;
        }
    }
}
