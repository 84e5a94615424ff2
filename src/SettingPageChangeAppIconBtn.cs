/*
 * Button for one app icon choice. A click passes the button itself to the handler given to
 * InitBtn, and SetOnChoose toggles its selected tag.
 */
using System;
using UnityEngine;

public class SettingPageChangeAppIconBtn : MonoBehaviour
{
    public AppIconType IconType;

    [SerializeField] private GameObject OnChooseTag;

    private Action<SettingPageChangeAppIconBtn> mOnClickBtn;

    public void InitBtn(Action<SettingPageChangeAppIconBtn> onClickBtn)
    {
        mOnClickBtn = onClickBtn;
    }

    private void OnClickBtn()
    {
        // A click does nothing until InitBtn has supplied a handler.
        mOnClickBtn?.Invoke(this);
    }

    public void SetOnChoose(bool isOnChoose)
    {
        OnChooseTag.SetActive(isOnChoose);
    }
}
