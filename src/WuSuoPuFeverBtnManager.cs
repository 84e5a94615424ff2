/*
 * Owns the fever start button and the fever countdown. InitFeverBtnManager wires both and parks
 * this object off-screen at x=2000, and ShowFeverBtn brings it back. On each state change it shows
 * the countdown in Fever, moves the button parent away in Ten and Finish, and otherwise shows the
 * start button.
 */
using System;
using UnityEngine;
using BrireRel;

public class WuSuoPuFeverBtnManager : MonoBehaviour {
    [SerializeField]
    private Transform BtnPa;
    [SerializeField]
    private WuSuoPuFeverButtonUIViewModel FeverButton;
    [SerializeField]
    private WuSuoPuFeverDaoJiShiUIViewModel FeverDaoJiShi;

    public void InitFeverBtnManager(Action onStartWatchAd, Action onFinishWatchAd, Action<bool> onChangeTenState) {
        FeverButton.InitFeverBtn();
        FeverDaoJiShi.InitTenBtn(onStartWatchAd, onFinishWatchAd, onChangeTenState);
        HideFeverBtn();
    }

    private void HideFeverBtn() {
        // Hidden by position rather than SetActive, so the object and its scripts stay active.
        transform.localPosition = new Vector3(2000, 0, 0);
    }

    public void ShowFeverBtn() {
        transform.localPosition = Vector3.zero;
    }

    public void PauseTenDaoJiShi(bool pause) {
        FeverDaoJiShi.SetDaoJiShiIsPause(pause);
    }

    public void OnChangeWuSuoPuGuaJiState(WuSuoPuGuaJiState guaJiState) {
        switch (guaJiState) {
            case WuSuoPuGuaJiState.Fever:
                FeverDaoJiShi.RefreshFeverDaoJiShi();
                FeverButton.HideView();
                BtnPa.localPosition = Vector3.zero;
                break;
            // Ten and Finish only move the parent away. The button and the countdown keep whatever
            // visibility they last had.
            case WuSuoPuGuaJiState.Ten:
            case WuSuoPuGuaJiState.Finish:
                BtnPa.localPosition = new Vector3(2000, 0, 0);
                break;
            default:
                //更改按钮状态
                FeverDaoJiShi.HideView();
                FeverButton.ShowView(true);
                BtnPa.localPosition = Vector3.zero;
                break;
        }
    }
}
