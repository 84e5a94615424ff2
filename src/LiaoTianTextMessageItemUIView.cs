/*
 * Text chat item view that shows message text in a given colour.
 */
using UnityEngine;
using BrireRel;

public class LiaoTianTextMessageItemUIView : LiaoTianTextMessageItemUIViewBase<UILabel>
{
    public void SetMessage(string context, Color32 color)
    {
        showMessage.SetTextEx(context, color);
    }
}
