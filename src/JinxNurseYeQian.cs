/*
 * A tab header for the nurse pages. A bindable flag drives the red-point dot, and selecting the
 * tab swaps the chosen and unchosen images.
 */
using UnityEngine;
using UnityEngine.UI;

public class JinxNurseYeQian : MonoBehaviour
{
    [SerializeField] private GameObject gobjRedPoint;
    [SerializeField] private GameObject XuanZhong;     //点击后显示什么图片(选中后出现的图片)
    [SerializeField] private GameObject WeiXuanZhong;  //点击后隐藏什么图片(选中后消失的图片)

    BindableProperty<bool> mNeedShowRedPoint = new BindableProperty<bool>(true);

    /// <summary>
    /// 标签页初始化
    /// </summary>
    public void InitYeQian()
    {
        // The dot follows the flag only after this listener has been added, so ShowRedPoint relies
        // on InitYeQian having run first.
        mNeedShowRedPoint.AddEvent((bool show) =>
        {
            gobjRedPoint.SetActive(show);
        });
    }

    public void ShowRedPoint(bool show)
    {
        mNeedShowRedPoint.Value = show;
    }

    /// <summary>
    /// //页签 点击后的处理
    /// </summary>
    /// <param name="isChoose">页签是否被选中</param>
    public void SetYeQianOnChoose(bool isChoose)
    {
        XuanZhong.SetActive(isChoose);
        // The two images are always set to opposite states.
        WeiXuanZhong.SetActive(!isChoose);
    }
}
