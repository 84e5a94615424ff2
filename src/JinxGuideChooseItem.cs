/*
 * Drives one selectable item in the guide's choice list. It holds a highlight object, a mount for
 * a loaded model, an icon sprite, and a stored click callback with its parameter. Awake hides the
 * highlight. A click runs the callback with the parameter and then shows the highlight. The item
 * is set up either with its serialized GoodID or from an ItemInfo that sets the icon, the model
 * and the callback.
 */
using System;
using UnityEngine;

public class JinxGuideChooseItem : MonoBehaviour
{
    [SerializeField]
    private GameObject GobjChoose;

    [SerializeField]
    private Transform TraModel;
    [SerializeField]
    private UISprite SprItemSpr;
    // 物品GoodID
    [SerializeField]
    private string ItemGoodListID;

    // 物品的点击方法
    private Action<string> onclickfun;
    // 物品的参数
    private string parameter;
    // 设置点击方法
    private void SetClickFun(string _pagram, Action<string> _click)
    {
        parameter = _pagram;
        onclickfun = _click;
    }
    //设置图标，使用图片资源名
    private void SetItemSpr(string TexName)
    {
        if(SprItemSpr!=null)
        {
            SprItemSpr.spriteName=TexName;
        }
    }

    //  module模块，路劲
    private void SetModel(string lujin, Vector3 _localPosition, Vector3 _localScale, Vector3 _localEulerAngles)
    {
        // The model is added as a child of TraModel, and its position, scale and rotation are
        // applied in the callback once that child exists.
        ViewBaseEx.AddChildEx(TraModel, lujin, (temp) => {
            temp.transform.localPosition = _localPosition;
            temp.transform.localScale = _localScale;
            temp.transform.localEulerAngles = _localEulerAngles;
        });
    }
    private void Awake()
    {
        GobjChoose.SetActive(false);
    }
    private void OnclickBth()
    {
        // The callback runs before the highlight is turned on. A handler that closes every item,
        // as the choose window does, therefore can't clear this item's own highlight.
        if (onclickfun != null)
        {
            onclickfun(parameter);
        }

        GobjChoose.SetActive(true);
    }
    // 关闭选中状态
    public void CloseChoose()
    {
        GobjChoose.SetActive(false);
    }
    // 初始化当前类型（方法参数）
    public void IniteItem(Action<string> _click)
    {
        // The parameter passed on a click is the GoodID serialized on this item.
        SetClickFun(ItemGoodListID, _click);
    }
    // 初始化当前类型 （万能参数）
    public void IniteItem(ItemInfo _itemfun)
    {
        if (!string.IsNullOrEmpty(_itemfun.sprname))
        {
            SetItemSpr(_itemfun.sprname);
        }

        if (!string.IsNullOrEmpty(_itemfun.ModelLuJin))
        {
            SetModel(_itemfun.ModelLuJin, _itemfun._localPosition, _itemfun._localScale,_itemfun._localEulerAngles);
        }
        // Without a callback, any earlier callback and parameter stay in place. A null or empty
        // parameter becomes "", so the callback never receives null.
        if (_itemfun._click != null)
        {
            if (string.IsNullOrEmpty(_itemfun.Actionparameter))
            {
                _itemfun.Actionparameter = "";
            }
            SetClickFun(_itemfun.Actionparameter, _itemfun._click);

        }
    }
}
