/*
 * Holds the YueKa state in a BindableProperty whose event, registered in OnInite, drives the
 * view's effects. It can also move the effect to a layer and forwards the PaPa position to the
 * view.
 */
using BrireRel;
using UnityEngine;

[RequireComponent(typeof(UserIconUIView))]
public class UserIconUIViewModel : UserIconBaseUIViewModel<UserIconUIView>
{
    private BindableProperty<YueKaState> mIsOwnYueKa = new BindableProperty<YueKaState>(true, YueKaState.None);

    protected override void OnInite()
    {
        mIsOwnYueKa.AddEvent(mUIView.SetYueKaStatus);
    }

    public void SetYueKaStatus(YueKaState status, bool needChangeLayer = false, LayerEnum layerEnum = LayerEnum.NGUI)
    {
        // Assigning Value is what reaches the view, through the event added in OnInite.
        mIsOwnYueKa.Value = status;
        if (needChangeLayer)
        {
            mUIView.SetYueKaEffectLayer((int)layerEnum);
        }
    }
    
    public void SetPaPaPos(Vector3 pos)
    {
        mUIView.SetPaPaPos(pos);
    }

}
