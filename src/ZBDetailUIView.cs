/*
 * Extends ZBDetailUIViewBase with references for the part detail panel. Simple setters turn the
 * buff content, the have-got and not-got markers and several buttons on or off, and set the buff
 * text. The part model parent is also made available.
 */
using BrireRel;
using UnityEngine;

public class ZBDetailUIView : ZBDetailUIViewBase
{
    [SerializeField]
    private Transform PartModelParent;

    [SerializeField]
    private UIGrid LitterButtonList;

    [SerializeField]
    private GameObject BuffNeiRong;

    [SerializeField]
    private UILabel BuffIntorLab;

    [SerializeField]
    protected GameObject HaveGet;

    [SerializeField]
    protected GameObject NotGet;

    [SerializeField]
    protected Transform XiaoDaoHangParent;

    [SerializeField]
    protected GameObject SpecialBoneBtn;

    [SerializeField]
    protected GameObject SiWaBtn;

    [SerializeField]
    protected GameObject UploadBtn;

    [SerializeField]
    protected GameObject UploadRefreshBtn;

    public void SetBuffIntorLab(string text)
    {
        BuffIntorLab.SetTextEx(text);
    }

    public void SetHaveBuffStatus(bool have)
    {
        BuffNeiRong.SetActiveEx(have);
    }

    public Transform GetPartModelParent()
    {
        // Returns the serialized transform itself, so callers parent their objects directly under
        // it.
        return PartModelParent;
    }

    public void ShowGobjHaveGet(bool show)
    {
        HaveGet.SetActiveEx(show);
    }

    public void ShowGobjNotGet(bool show)
    {
        NotGet.SetActiveEx(show);
    }

    public void SetToXiaoDaoHangChild(Transform target)
    {
        // Parents the target under XiaoDaoHangParent and resets it to the parent's origin, with no
        // rotation and unit scale.
        target.parent = XiaoDaoHangParent;
        target.localPosition = Vector3.zero;
        target.localEulerAngles = Vector3.zero;
        target.localScale = Vector3.one;
    }

    public void ShowSpecialBoneBtn(bool show)
    {
        SpecialBoneBtn.SetActiveEx(show);
    }

    public void ShowSiWaBtn(bool show)
    {
        SiWaBtn.SetActiveEx(show);
    }

    public void ShowUploadBtn(bool show)
    {
        UploadBtn.SetActiveEx(show);
        // Both upload buttons always share the same visibility.
        UploadRefreshBtn.SetActiveEx(show);
    }
}
