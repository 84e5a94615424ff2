/*
 * Toggles two effect objects so that only the one matching the YueKa state is active, and can move
 * the YueKa effect to another layer.
 */
using BrireRel;
using UnityEngine;

public class UserIconUIView : UserIconBaseUIView
{
    [SerializeField] private GameObject YueKaEffect;
    [SerializeField] private GameObject JiKaEffect;
    public void SetYueKaStatus(YueKaState state)
    {
        YueKaEffect.SetActiveEx(state == YueKaState.YueKa);
        JiKaEffect.SetActiveEx(state == YueKaState.JiKa);
    }

    public void SetYueKaEffectLayer(int layer)
    {
        YueKaEffect.SetLayerEx(layer);
    }
}
