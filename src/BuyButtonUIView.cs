/*
 * Price button view with a current-price label and an original-price label that can be hidden. The
 * extension class wraps each setter in a null check, so callers can address a button that isn't
 * assigned.
 */
using BrireRel;
using UnityEngine;

public class BuyButtonUIView : MonoBehaviour
{
    [SerializeField]
    private UILabel labPrice;

    [SerializeField]
    private GameObject gobjYuanJia;

    [SerializeField]
    private UILabel labYuanJia;

    public void SetLabPrice(string price)
    {
        UIViewEx.SetTextEx(labPrice, price);
    }

    public void SetLabYuanJia(string yuanJia)
    {
        UIViewEx.SetTextEx(labYuanJia, yuanJia);
    }

    public void ShowGobjYuanJia(bool show)
    {
        UIViewEx.SetActiveEx(gobjYuanJia, show);
    }

}
public static class BuyButtonUIViewEx
{
    public static void SetLabPriceEx(this BuyButtonUIView btn, string price)
    {
        // Unity's overloaded != also treats a destroyed component as null, so calls on it are
        // skipped.
        if (btn != null)
            btn.SetLabPrice(price);
    }

    public static void SetLabYuanJiaEx(this BuyButtonUIView btn, string yuanJia)
    {
        if (btn != null)
            btn.SetLabYuanJia(yuanJia);
    }
    public static void ShowGobjYuanJiaEx(this BuyButtonUIView btn, bool show)
    {
        if (btn != null)
            btn.ShowGobjYuanJia(show);
    }
}
