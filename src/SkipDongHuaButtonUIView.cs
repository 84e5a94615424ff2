/*
 * A button view with a choose tag that can be shown or hidden.
 */
using BrireRel;
using UnityEngine;

public class SkipDongHuaButtonUIView : ViewBase
{
    [SerializeField] GameObject gobjChooseTag;

    public void ShowChooseTag(bool show)
    {
        gobjChooseTag.SetActive(show);
    }
}
