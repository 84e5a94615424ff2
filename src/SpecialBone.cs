/*
 * Describes an object attached to a bone for one part type, and forwards Z correction calls to the
 * outline controllers on its renderers. The controller list is built on first use. It scans every
 * renderer under SpecialGobj for the two Toony Colors Pro 2 outline shaders and makes sure each
 * matching renderer has a DesktopRimOutlineController.
 */
using BrireRel;
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class SpecialBone
{
    //骨骼挂接对象缓存

    public PartIndexType IndexType;

    public GameObject SpecialGobj;

    public bool CanHideSpecialGobj = true;

    // Outline指的是割边做的黑白效果
    private List<DesktopRimOutlineController> Outline;

    /// <summary>
    /// 查找该物体下的割边组件，依赖Toony Colors Pro 2插件
    /// </summary>
    public void FindDesktopRimOutlineController()
    {
        // The list is rebuilt from scratch, so calling this again does not add duplicate entries.
        Outline = new List<DesktopRimOutlineController>();
        List<Renderer> _Rend = UIViewEx.FindComponentsInChild<Renderer>(SpecialGobj, false, true);
        for (int i = 0; i < _Rend.Count; i++)
        {
            // Reading materials rather than sharedMaterials gives this renderer its own material
            // instances.
            Material[] mats = _Rend[i].materials;
            // A renderer qualifies if any one of its materials uses either outline shader.
            if (System.Array.Exists(mats, element => element.shader.name == "Hidden/Toony Colors Pro 2/Variants/Desktop Rim Outline" || element.shader.name == "Hidden/Toony Colors Pro 2/Variants/Desktop Outline"))
            {
                DesktopRimOutlineController _DesktopRimOutline = _Rend[i].gameObject.AddMissingComponent<DesktopRimOutlineController>();
                Outline.Add(_DesktopRimOutline);
            }
        }
    }

    /// <summary>
    /// 开启Z值修正
    /// </summary>
    /// <param name="Correction">Z值修正范围，一般在0到1之间</param>
    public void OpenZCorrection(float Correction = 0, float Offset1 = 0, float Offset2 = 0)
    {
        // The scan runs only while Outline is null. Renderers added under SpecialGobj afterwards
        // are not included.
        if (Outline == null)
        {
            FindDesktopRimOutlineController();
        }
        if (Outline.Count > 0)
        {
            for (int i = 0; i < Outline.Count; i++)
            {
               Outline[i].OpenZCorrection(Correction,Offset1,Offset2);
            }
        }
    }

    /// <summary>
    /// 关闭Z值修正
    /// </summary>
    public void ResetZCorrection()
    {
        // Uses the same lazy scan as OpenZCorrection, so either call can come first.
        if (Outline == null)
        {
            FindDesktopRimOutlineController();
        }
        if (Outline.Count > 0)
        {
            for (int i = 0; i < Outline.Count; i++)
            {
                Outline[i].ResetZCorrection();
            }
        }
    }
}
