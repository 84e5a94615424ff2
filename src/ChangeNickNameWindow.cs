/*
 * Takes a new nickname from the input and passes the trimmed text to the action stored by
 * InitNickNameWindow. That method also clears the field and the ArabicInputFix store so that an
 * earlier entry is not carried over.
 */
using UnityEngine;

public class ChangeNickNameWindow : MonoBehaviour
{
    [SerializeField]
    private UIInput newUsernameLabel;
    [SerializeField]
    private ArabicInputFix ArabicInput;

    private System.Action<string> RealChangeNickName;

    public void InitNickNameWindow(System.Action<string> realChangeNickName)
    {
        ArabicInput.textStore = "";
        newUsernameLabel.value = "";
        RealChangeNickName = realChangeNickName;


    }
    public void ConfirmNewNickName()
    {
        string newNickName = newUsernameLabel.value.Trim();

        // Input made only of whitespace counts as empty and shows a localized tip instead.
        if (newNickName.Length > 0)
        {
            RealChangeNickName?.Invoke(newNickName.Trim());
            return;
        }

        JinxCommonPopup.jinxCommonPopupInstance.ShowSimplePopupByLocalKey("GiveUserName_UserNameEmpty_Tips");
    }
}
