/*
 * Home role button that stores a callback in InitBtn and invokes it on click, doing nothing if
 * none was set.
 */
using UnityEngine;

public class HomeRoleBtn : MonoBehaviour
{
    private System.Action mOnClickBtn;
    public void InitBtn(System.Action onClickBtn)
    {
        mOnClickBtn = onClickBtn;
    }
    private void OnClickBtn()
    {
        mOnClickBtn?.Invoke();
    }
}
