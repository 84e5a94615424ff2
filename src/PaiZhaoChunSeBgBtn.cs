/*
 * A selectable colour-background button. A click reports the opposite of its current state to the
 * owner's callback. SetOnChoose stores the state and toggles the tag.
 */
using System;
using BrireRel;
using UnityEngine;

public class PaiZhaoChunSeBgBtn : MonoBehaviour
{
    [SerializeField] GameObject onChooseTag;
    [SerializeField] UISprite Bg;
    bool isChoose;
    Action<PaiZhaoChunSeBgBtn, bool> mOnChooseCallback;

    public void InitChunSeBgBtn(Action<PaiZhaoChunSeBgBtn, bool> onChooseCallback)
    {
        mOnChooseCallback = onChooseCallback;
        isChoose = false;
        SetOnChoose(false);
    }

    void OnChoose()
    {
        // Does not change isChoose itself. The callback must call SetOnChoose for the state and
        // tag to update.
        mOnChooseCallback?.Invoke(this, !isChoose);
    }

    public void SetOnChoose(bool onChoose)
    {
        isChoose = onChoose;
        onChooseTag.SetActiveEx(onChoose);
    }

    public Color32 GetColor()
    {
        return Bg.color;
    }
}
