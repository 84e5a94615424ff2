/*
 * Darkens the named colour properties on every material under an equipment GameObject, including
 * inactive children, by lowering the HSV value by 0.5, and keeps each property's original colour
 * so RestOrigColor can put it back. ChangeEquipmentMatireColorToNotOwn sets the target and fills
 * one dictionary for skinned renderers and one for plain mesh renderers. Both are keyed by the
 * material's hash as text plus the property name. RestOrigColor writes the stored colours back to
 * the same renderers, then clears both dictionaries and the target. Restore must be given the same
 * names used for the change.
 */
using System.Collections.Generic;
using UnityEngine;
public class MateriaHSVColorChangeToolForEquipment
{
    //方便其他游戏对象切换颜色完成后还原

    //色一定要记得需要还原

    Dictionary<string, Color32> MeshMatireOrigColors = new Dictionary<string, Color32>();
    Dictionary<string, Color32> SkinneMatireOrigColors = new Dictionary<string, Color32>();

    /// <summary>
    /// Target of the last darkening call; null makes RestOrigColor return without doing anything.
    /// </summary>
    GameObject ChangeDuiXiang;

    public void RestOrigColor(string[] colorNames)
    {
        if (ChangeDuiXiang == null)
        {
            return;
        }

        // Returns before clearing, so stored colours are kept for a later restore.
        if (colorNames.Length == 0)
        {
            Debug.Log("没有设定需要控制的颜色");
            return;
        }

        //被替换对象存储的颜色还原
        if (SkinneMatireOrigColors.Count > 0)
        {
            // true includes inactive children, matching the change method, so materials darkened
            // while hidden are restored too.
            SkinnedMeshRenderer[] renders = ChangeDuiXiang.GetComponentsInChildren<SkinnedMeshRenderer>(true);
            foreach (var nd in renders)
            {
                Material[] nms = nd.materials;
                foreach (var nmat in nms)
                {
                    for (int j = 0; j < colorNames.Length; j++)
                    {
                        string curshaderpro = colorNames[j];
                        if (nmat.HasProperty(curshaderpro))
                        {
                            Color32 origColor;
                            // The key is the material's hash as decimal text followed by the
                            // property name, e.g. hash 1234 with _Color gives "1234_Color"; it
                            // must be built exactly as in the change method.
                            string PinJie = nmat.GetHashCode().ToString() + curshaderpro;
                            if (SkinneMatireOrigColors.TryGetValue(PinJie, out origColor))
                            {
                                nmat.SetColor(curshaderpro, origColor);
                            }
                        }
                    }

                }
            }
        }

        if (MeshMatireOrigColors.Count > 0)
        {
            MeshRenderer[] renders = ChangeDuiXiang.GetComponentsInChildren<MeshRenderer>(true);
            foreach (var nd in renders)
            {
                Material[] nms = nd.materials;
                foreach (var nmat in nms)
                {
                    for (int j = 0; j < colorNames.Length; j++)
                    {
                        string curshaderpro = colorNames[j];
                        if (nmat.HasProperty(curshaderpro))
                        {
                            string PinJie = nmat.GetHashCode().ToString() + curshaderpro;
                            Color32 origColor;
                            if (MeshMatireOrigColors.TryGetValue(PinJie, out origColor))
                            {
                                nmat.SetColor(curshaderpro, origColor);
                            }

                        }

                    }
                }
            }

        }

        // Clearing ends the pairing; a further restore does nothing until the next darkening.
        SkinneMatireOrigColors.Clear();
        MeshMatireOrigColors.Clear();
        ChangeDuiXiang = null;
    }

    //直接将装备区域的颜色亮度降低 主要作为影子用 
    public void ChangeEquipmentMatireColorToNotOwn(GameObject GobjModel, string[] colorNames)
    {
        if (GobjModel == null)
        {
            return;

        }

        if (colorNames.Length == 0)
        {
            Debug.Log("没有设定需要控制的颜色");
            return;
        }

        // Overwrites any earlier target without clearing the dictionaries.
        ChangeDuiXiang = GobjModel;
        SkinnedMeshRenderer[] AllSkinnedMeshRenderers = GobjModel.GetComponentsInChildren<SkinnedMeshRenderer>(true);
        MeshRenderer[] AllMeshRenderers = GobjModel.GetComponentsInChildren<MeshRenderer>(true);
        //给物体设置对应颜色

        Color curColor;
        foreach (var nsk in AllSkinnedMeshRenderers)
        {
            foreach (var tmpMat in nsk.materials)
            {
                for (int i = 0; i < colorNames.Length; i++)
                {
                    string SetName = colorNames[i];
                    if (tmpMat.HasProperty(SetName))
                    {
                        //储存原有颜色
                        string PinJie = tmpMat.GetHashCode().ToString() + SetName;
                        // Only a property with no stored entry is darkened; once stored, later
                        // calls skip it entirely, so repeated calls never darken the same property
                        // twice.
                        if (!SkinneMatireOrigColors.ContainsKey(PinJie))
                        {
                            Color32 origColor = (Color32)tmpMat.GetColor(SetName);
                            float h, s, v;
                            Color.RGBToHSV(origColor, out h, out s, out v);
                            // Colours with value below about 0.51 are neither recorded nor
                            // changed, since subtracting 0.5 would bring them near or below zero;
                            // e.g. v 0.8 becomes 0.3, while v 0.5 is skipped and continue moves to
                            // the next property name.
                            if (v - 0.5f < 0.01f)
                            {
                                continue;
                            }

                            // Hue and saturation are kept, so only brightness drops; HSVToRGB
                            // returns alpha 1, whatever the original alpha was.
                            curColor = Color.HSVToRGB(h, s, v - 0.5f);
                            // Stored before the colour is set, so the untouched original is what
                            // restore writes back.
                            SkinneMatireOrigColors.Add(PinJie, origColor);
                            tmpMat.SetColor(SetName, curColor);
                        }
                    }
                }
            }
        }
        foreach (var nms in AllMeshRenderers)
        {
            foreach (var tmpMat in nms.materials)
            {
                for (int i = 0; i < colorNames.Length; i++)
                {
                    string SetName = colorNames[i];
                    if (tmpMat.HasProperty(SetName))
                    {
                        string PinJie = tmpMat.GetHashCode().ToString() + SetName;
                        //储存原有颜色
                        if (!MeshMatireOrigColors.ContainsKey(PinJie))
                        {
                            Color32 origColor = (Color32)tmpMat.GetColor(SetName);
                            float h, s, v;
                            Color.RGBToHSV(origColor, out h, out s, out v);
                            // Same threshold and 0.5 drop as the skinned loop.
                            if (v - 0.5f < 0.01f)
                            {
                                continue;
                            }

                            curColor = Color.HSVToRGB(h, s, v - 0.5f);
                            MeshMatireOrigColors.Add(PinJie, origColor);
                            tmpMat.SetColor(SetName, curColor);
                        }
                    }
                }
            }
        }
    }
}
