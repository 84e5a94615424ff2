/*
 * Adds take-off and SiWa button toggles and a ZiTai name display to the base preview UI.
 */
using BrireRel;
using UnityEngine;

public class HeiDongShanZhiYuLanModelUI : HeiDongYuLanModelUIBase
{
    [SerializeField]
    private GameObject gobjTakeOffBtn;
    [SerializeField]
    private GameObject gobjSiWaBtn;

    [SerializeField]
    private UILabel labZiTaiName;
    [SerializeField]
    private GameObject objZiTai;

    public void ShowGobjTakeOffBtn(bool show)
    {
        gobjTakeOffBtn.SetActive(show);
    }

    public void ShowGobjSiWaBtn(bool show)
    {
        gobjSiWaBtn.SetActive(show);
    }

    public void SetZiTai(string ziTaiName)
    {
        labZiTaiName.SetTextEx(ziTaiName);
        // The ZiTai block is shown only for a non-empty name; null or "" hides it.
        objZiTai.SetActiveEx(!string.IsNullOrEmpty(ziTaiName));
    }
}
