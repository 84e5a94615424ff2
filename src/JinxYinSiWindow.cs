/*
 * Shows a consent window and runs the caller's agree or disagree action, and opens two document
 * pages whose addresses come from AppConstant. Agreeing hides the window before its action runs,
 * while disagreeing runs its action and leaves the window shown.
 */
using UnityEngine;

public class JinxYinSiWindow : MonoBehaviour
{
    private System.Action mOnAgreeYinSi;
    private System.Action mOnUnagreeYinSi;
    public void ShowYinSiWindow(System.Action onAgreeYinSi, System.Action onUnagreeYinSi)
    {
        mOnAgreeYinSi = onAgreeYinSi;
        mOnUnagreeYinSi = onUnagreeYinSi;
        gameObject.SetActive(true);
    }
    public void HideYinSiWindow()
    {
        gameObject.SetActive(false);
    }
    private void AgreeYinSi()
    {
        HideYinSiWindow();
        mOnAgreeYinSi?.Invoke();
    }

    private void UnagreeYinSi()
    {
        mOnUnagreeYinSi?.Invoke();
    }

    private void SeeYinSiDetail()
    {
        Application.OpenURL(AppConstant.YinSiUrl);
    }

    private void SeeYongHuXieYiDetail()
    {
        Application.OpenURL(AppConstant.YongHuXieYiUrl);
    }
    
}
