/*
 * Adds weapon-related controls to the outfit preview UI: the DaoGuang button, the role and weapon
 * panels, and an attack label. HeiDongBothYuLanModel turns these on and off depending on whether
 * the entry has a weapon.
 */
using BrireRel;
using UnityEngine;

public class HeiDongBothYuLanModelUI : HeiDongShanZhiYuLanModelUI
{
    [SerializeField]
    private GameObject gobjDaoGuangBtn;
    [SerializeField]
    private UILabel labAtk;
    [SerializeField]
    private GameObject gobjAtk;
    [SerializeField]
    private GameObject gobjRolePa;
    [SerializeField]
    private GameObject gobjWeaponPa;

    public void ShowRolePa(bool show)
    {
        gobjRolePa.SetActive(show);
    }

    public void ShowWeaponPa(bool show)
    {
        gobjWeaponPa.SetActive(show);
    }

    public void ShowDaoGuangBtn(bool show)
    {
        gobjDaoGuangBtn.SetActive(show);
    }

    public void SetLabAtk(ZuoLuoData data)
    {
        // Null weapon data hides the panel; otherwise the label reads, for example, "120 / 300"
        // from UIChuShiMeiLi and UITopMeiLi.
        if (data == null)
        {
            gobjAtk.SetActive(false);
            return;
        }
        labAtk.SetTextEx($"{data.UIChuShiMeiLi} / {data.UITopMeiLi}");
        gobjAtk.SetActive(true);
    }
}
