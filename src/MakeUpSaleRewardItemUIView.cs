/*
 * Passive view for one reward slot in a make-up sale. It sets the make-up icon, the type badge and
 * the conversion count label. On request from MakeUpSaleRewardItemUIViewModel, it also toggles the
 * owned tag, the change button and the two alternative display objects.
 */
using BrireRel;
using UnityEngine;

public class MakeUpSaleRewardItemUIView : ViewBase
{
    [SerializeField] private UISprite sprMakeUpIcon; // 装扮icon
    [SerializeField] private UISprite sprRewardType; // 装扮类型
    [SerializeField] private UILabel labChangeCount; // 转化为金币

    [SerializeField] private GameObject objOwnTag; // 已经拥有的Tag叉叉

    [SerializeField] private GameObject objChangeBtn; // 可以转化图标
    [SerializeField] private GameObject objNormal; // 正常显示图标云朵
    [SerializeField] private GameObject objChange; //  正常显示图标兔子

    public void SetMakeUpIcon(string makeUpIcon)
    {
        sprMakeUpIcon.SetSpriteNameEx(makeUpIcon);
    }
    public void SetRewardType(string spriteName)
    {
        sprRewardType.SetSpriteNameEx(spriteName);
    }

    public void SetChangeCount(int count)
    {
        // Example: a count of 50 shows "x 50".
        labChangeCount.SetTextEx($"x {count}");
    }

    public void ShowChangeBtn(bool show)
    {
        objChangeBtn.SetActive(show);
    }

    public void SetOwnState(bool isOwn)
    {
        objOwnTag.SetActive(isOwn);
    }

    public void ShowNormalObj(bool show)
    {
        objNormal.SetActive(show);
    }

    public void ShowChangeObj(bool show)
    {
        objChange.SetActive(show);
    }
}
