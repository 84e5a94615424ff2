/*
 * A passive display view: callers set the suit name and intro labels, toggle the get, special bone
 * and SiWa buttons, and fetch the role model and bra button anchor transforms; it keeps no state
 * of its own.
 */
using BrireRel;
using UnityEngine;

public class EasyModeRewardRoleModelDisplayUIView : ViewBase
{

    [SerializeField]
    protected GameObject RoleModelPoint;
    [SerializeField]
    protected UILabel labelSuitName;
    [SerializeField]
    protected UILabel labelIntro;
    [SerializeField]
    private Transform BraButtonParent;
    [SerializeField]
    private GameObject gobjGetButton;

    [SerializeField]
    private GameObject gobjSpecialBoneBtn;
    [SerializeField]
    private GameObject gobjSiWaBtn;

    public void SetSuitName(string text)
    {
        labelSuitName.SetTextEx(text);
    }

    public void SetIntro(string text)
    {
        labelIntro.SetTextEx(text);
    }

    /// <summary>
    /// Returns the transform of the serialized GameObject, whereas the bra button anchor is stored
    /// as a Transform and returned directly.
    /// </summary>
    public Transform GetRoleModelPoint()
    {
        return RoleModelPoint.transform;
    }

    public Transform GetBraControllerButtonPoint()
    {
        return BraButtonParent;
    }

    public void ShowGetButton(bool show)
    {
        gobjGetButton.SetActiveEx(show);
    }

    public void ShowSpecialBoneBtn(bool show)
    {
        gobjSpecialBoneBtn.SetActiveEx(show);
    }

    public void ShowGobjSiWaBtn(bool show)
    {
        gobjSiWaBtn.SetActive(show);
    }

}
