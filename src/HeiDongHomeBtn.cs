/*
 * Shows badges on the event's entry button. The data manager's red-point and SS-point events
 * toggle their objects, and a bindable guide flag shows the guide marker and panel and moves the
 * button. Awake registers both data-manager events and OnDestroy unregisters them.
 */
using System;
using BrireRel;
using UnityEngine;

public class HeiDongHomeBtn : MonoBehaviour
{
    [SerializeField]
    private GameObject gobjRedPoint;

    [SerializeField]
    private GameObject gobjSS;

    [SerializeField]
    private GameObject gobjGuidePoint;

    [SerializeField]
    private GameObject gobjGuidePanel;

    [SerializeField]
    private Transform trafsBtn;

    private BindableProperty<bool> isInGuide = new BindableProperty<bool>(skipSameValue: true, false);


    private Action mOnClickBtn;

    private void Awake()
    {
        HeiDongDataManager.RegisterHeiDongHaveRedPointEvent(ShowRedPoint);
        HeiDongDataManager.RegisterHeiDongHaveSSPointEvent(ShowSSPoint);
        isInGuide.AddEvent(SetIsGuide);
    }

    public void SetOnClickBtn(Action onClickBtn)
    {
        mOnClickBtn = onClickBtn;
    }

    private void OnClickBtn()
    {
        mOnClickBtn?.Invoke();
    }

    private void OnDestroy()
    {
        HeiDongDataManager.UnregisterHeiDongHaveRedPointEvent(ShowRedPoint);
        HeiDongDataManager.UnregisterHeiDongHaveSSPointEvent(ShowSSPoint);
    }

    public void SetIsInGuide(bool inGuide = true)
    {
        isInGuide.Value = inGuide;
    }

    private void ShowRedPoint(bool show)
    {
        gobjRedPoint.SetActive(show);
    }

    private void ShowSSPoint(bool show)
    {
        gobjSS.SetActiveEx(show);
    }

    public void SetIsGuide(bool isGuide)
    {
        gobjGuidePoint.SetActiveEx(isGuide);
        gobjGuidePanel.SetActiveEx(isGuide);
        // In guide mode the button is placed at local z = -1500, otherwise at the origin, so any
        // earlier local offset is lost.
        trafsBtn.localPosition = (isGuide ? new Vector3(0f, 0f, -1500f) : Vector3.zero);
    }
}
