/*
 * Shows a title, an equipment description and a part description in three serialized labels, each
 * set on its own through SetTextEx, so callers can update any one independently.
 */
using BrireRel;
using UnityEngine;
using UnityEngine.Serialization;

public class ZBMiaoSuWindow : ViewBase
{
    [SerializeField] private UILabel labTital;
    [SerializeField] private UILabel labMiaoSu;
    [SerializeField] private UILabel labPartMiaoSu;

    public void SetLabTital(string tital)
    {
        labTital.SetTextEx(tital);
    }

    public void SetEquipmentMiaoShu(string equipmentIntro)
    {
        labMiaoSu.SetTextEx(equipmentIntro);
    }

    public void SetPartMiaoSu(string partIntro)
    {
        labPartMiaoSu.SetTextEx(partIntro);
    }
}
