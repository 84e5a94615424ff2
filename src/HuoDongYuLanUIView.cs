/*
 * Preview view that exposes a model parent transform and a button parent transform, a toggle for a
 * special bone button, and an equipment-name label.
 */
using UnityEngine;
using BrireRel;

public class HuoDongYuLanUIView : ViewBase
{
    public Transform ModelParent;
    public Transform BraButtonParent;

    [SerializeField] private GameObject gobjSpecialBoneBtn;

    [SerializeField]
    private UILabel labEquipName;

    public void ShowSpecialBoneBtn(bool show)
    {
        this.gobjSpecialBoneBtn.SetActiveEx(show);
    }

    public void SetEquipName(string name)
    {
        labEquipName.SetTextEx(name);
    }
}
