/*
 * Label view that writes text through SetTextEx and reads it back directly.
 */
using System;
using UnityEngine;
using BrireRel;

public class UILabelView : UIWidgetViewBase<UILabel>
{
    public void SetText(string text) {
        uiView.SetTextEx(text);
    }

    public String GetText() {
        return uiView.text;
    }
}
