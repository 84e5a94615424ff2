/*
 * Binds a nickname view to a status taken from the player's YueKaState. SetYueKaStatus maps the
 * state onto the view's NickNameStatus through a bindable property, and that property's change
 * event, registered in OnInite, updates the view. Nickname text goes straight to the view.
 */
using UnityEngine;
using BrireRel;

[RequireComponent(typeof(NickNameItemUIView))]
public class NickNameItemUIViewModel : ViewModeBase<NickNameItemUIView>
{
    /// <summary>
    /// Starts at Normal; assigning Value raises the event registered in OnInite, which calls
    /// SetNickNameStatus on the view.
    /// </summary>
    private BindableProperty<NickNameItemUIView.NickNameStatus> nickNameStatus
        = new BindableProperty<NickNameItemUIView.NickNameStatus>(true, NickNameItemUIView.NickNameStatus.Normal);
    protected override void OnInite()
    {
        nickNameStatus.AddEvent(mUIView.SetNickNameStatus);
    }

    public void SetNickName(string nickName)
    {
        mUIView.SetNickName(nickName);
    }

    public void SetNickName(string nickName, Color32 color)
    {
        mUIView.SetNickName(nickName);
    }

    public void SetYueKaStatus(YueKaState state)
    {
        switch (state)
        {
            case YueKaState.YueKa:
                nickNameStatus.Value = NickNameItemUIView.NickNameStatus.YueKa;
                break;
            case YueKaState.JiKa:
                nickNameStatus.Value = NickNameItemUIView.NickNameStatus.JiKa;
                break;
            // Any state other than YueKa or JiKa falls back to the Normal decoration.
            default:
                nickNameStatus.Value = NickNameItemUIView.NickNameStatus.Normal;
                break;
        }
    }
}
