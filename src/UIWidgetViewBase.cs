/*
 * Generic view over one serialized widget of type T, forwarding colour and size. The width and
 * height setters skip a null widget, while SetColor and the getters use the widget directly.
 */
using UnityEngine;
using BrireRel;

public class UIWidgetViewBase<T> : ViewBase where T:UIWidget
{
    [SerializeField]
    protected T uiView;

    public void SetColor(Color color) {
        uiView.SetColorEx(color);
    }

    public void SetWidth(int width) {
        if (uiView!=null)
        {
            uiView.width = width;
        }
    }

    public void SetHeight(int height) {
        if (uiView != null)
        {
            uiView.height = height;
        }
    }

    public Color GetColor() {
        return uiView.color;
    }

    public int GetWidth() {
        return uiView.width;
    }

    public int GetHeight() {
        return uiView.height;
    }
}
