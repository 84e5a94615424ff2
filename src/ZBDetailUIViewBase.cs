/*
 * Detail panel view for an equipment part. It toggles its buttons and equipped tag and shows the
 * localized part name. It colours the model backgrounds, the tweened material and the particle
 * start colour by the part's quality grade.
 */
using System.Collections.Generic;
using BrireRel;
using UnityEngine;

public class ZBDetailUIViewBase : BrireRel.ViewBase
{
    [SerializeField]
    protected GameObject GetWayButton;
    [SerializeField]
    protected GameObject TryButton;

    [SerializeField]
    protected UILabel labPartName;
    [SerializeField]
    protected UILabel labPinJie;

    [SerializeField]
    protected ParticleSystem particalColor;
    [SerializeField]
    protected List<UIWidget> modelBgs;
    [SerializeField]
    protected TweenMaterialMainTexST TweenMaterial;
    [SerializeField]
    protected GameObject CloseButton;
    [SerializeField]
    protected GameObject EquipedTag;
    [SerializeField]
    protected GameObject EquipButton;
    public void ShowGetWayButton(bool show)
    {
        GetWayButton.SetActiveEx(show);
    }

    public void ShowTryButton(bool show)
    {
        TryButton.SetActiveEx(show);
    }

    public void SetPartName(string text)
    {
        // The argument is a language key, resolved through the shared language service before
        // display.
        labPartName.SetTextEx(JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage(text));
    }

    public void SetPinJie(ItemPinJie pinJie)
    {
        labPinJie.SetTextEx(pinJie.ToString());
        // The enum value indexes ColorsByPinJie directly. The table has six entries, so only
        // grades 0 to 5 are valid, and any other value throws an index exception.
        Color32 color = ColorsByPinJie[(int)pinJie];
        for (int i = 0, j = modelBgs.Count; i < j; i++)
        {
            modelBgs[i].SetColorNoAlpha(color);
        }
        TweenMaterial.SetColor(color);

        // Uses the same hue as the backgrounds but fixes alpha at 80, so the particles are more
        // transparent.
        particalColor.SetStartColorEx(new Color32(color.r, color.g, color.b, 80));
    }

    private Color32[] ColorsByPinJie = new Color32[] { new Color32(255, 255, 255, 255),new Color32(176, 255, 0, 255),
    new Color32(0, 199, 255, 255),new Color32(216, 103, 255, 255),new Color32(255, 177, 76, 255),new Color32(255, 52, 84, 255),
    };
    private Color32 OnChooseColor = Color.white;
    private Color32 OnNotChooseColor = Color.black;

    public void ShowCloseButton(bool show)
    {
        CloseButton.SetActiveEx(show);
    }

    public void ShowEquipedTag(bool show)
    {
        EquipedTag.SetActiveEx(show);
    }

    public void ShowEquipButton(bool show)
    {
        EquipButton.SetActiveEx(show);
    }
}
