/*
 * ShowWindow stores the close callback, shows the window, marks the given style and hands
 * ClickConfirm to AlneNorADManager.SetonClickAndBackBth. Option clicks only move the mark; confirm
 * saves the choice, hides the window and then runs the callback.
 */
using System;
using UnityEngine;

/// <summary>
/// 首次进主页时选择界面风格（暗色 / 亮色 / 彩色）：点选项切换选中标记，点确定保存并关闭
/// </summary>
public class DarkLightChooseWindow : MonoBehaviour
{
    // 选中标记，按 UIColorType 的顺序
    [SerializeField]
    private GameObject[] chooseMarks = new GameObject[0];

    private UIColorType mCurColorType;
    private Action mOnCloseWindow;

    public void ShowWindow(Action onCloseWindow, UIColorType colorType)
    {
        mOnCloseWindow = onCloseWindow;
        gameObject.SetActive(true);
        Choose(colorType);
        AlneNorADManager.SetonClickAndBackBth(ClickConfirm);
    }

    // 选项按钮（MyButton.param_Int 为 UIColorType）
    public void ClickChoose(MyButton btn)
    {
        Choose((UIColorType)btn.param_Int);
    }

    private void Choose(UIColorType colorType)
    {
        mCurColorType = colorType;
        for (int i = 0; i < chooseMarks.Length; i++)
        {
            // Marks are matched to the enum value by index; a value past the end of the array
            // leaves every mark hidden.
            chooseMarks[i].SetActive(i == (int)colorType);
        }
    }

    public void ClickConfirm()
    {
        DarkLightTool.SetDarkOrLight(mCurColorType);
        gameObject.SetActive(false);
        mOnCloseWindow?.Invoke();
    }
}
