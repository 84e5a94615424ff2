/*
 * Tints the colour properties named in colorNames on every material under one GameObject, and
 * remembers each property's original colour so RestOrigColor can put it back.
 * ChangeGobjMatireColor records the target object and fills two dictionaries, one for skinned
 * renderers and one for plain mesh renderers, keyed by material and property name. RestOrigColor
 * walks the same renderers, writes back any stored colour, then empties both dictionaries and
 * forgets the target. Calls must pair up: change first, then restore with the same names.
 */
using System.Collections.Generic;
using UnityEngine;
public class MateriaColorChangeToolForGobj
{
    //方便其他游戏对象切换颜色完成后还原

    //色一定要记得需要还原

    Dictionary<int, Color32> MeshMatireOrigColors = new Dictionary<int, Color32>();
    Dictionary<int, Color32> SkinneMatireOrigColors = new Dictionary<int, Color32>();

    /// <summary>
    /// Object passed to the last ChangeGobjMatireColor call; RestOrigColor walks only this object,
    /// and null means there is nothing to restore.
    /// </summary>
    GameObject ChangeDuiXiang;

    /// <summary>
    /// Combines the material object's hash with the property name's hash; unchecked lets the
    /// multiply wrap instead of throwing. A restore matches only if it sees the same material
    /// instances that were recorded.
    /// </summary>
    private static int OrigColorKey(Material mat, string colorName)
    {
        return unchecked(mat.GetHashCode() * 31 + colorName.GetHashCode());
    }

    public void RestOrigColor(string[] colorNames)
    {
        if (ChangeDuiXiang == null)
        {
            return;
        }

        // An empty name list returns before the dictionaries are cleared, so stored colours and
        // the target survive for a later call.
        if (colorNames.Length == 0)
        {
            Debug.Log("没有设定需要控制的颜色");
            return;
        }

        //被替换对象存储的颜色还原
        if (SkinneMatireOrigColors.Count > 0)
        {
            SkinnedMeshRenderer[] renders = ChangeDuiXiang.GetComponentsInChildren<SkinnedMeshRenderer>();
            foreach (var nd in renders)
            {
                // materials is read again here; a stored colour is found only if these are the
                // same material objects that were hashed during the change.
                Material[] nms = nd.materials;
               
                for (int i = 0; i < nms.Length; i++)
                { 
                    for (int j = 0; j < colorNames.Length; j++)
                    {
                        Color32 origColor;
                        if (nms[i].HasProperty(colorNames[j]) && SkinneMatireOrigColors.TryGetValue(OrigColorKey(nms[i], colorNames[j]), out origColor))
                        { 
                            nms[i].SetColor(colorNames[j], origColor);
                        }
                    }
                    
                }
            }
        }

        if (MeshMatireOrigColors.Count>0)
        {
            MeshRenderer[] renders = ChangeDuiXiang.GetComponentsInChildren<MeshRenderer>();
            foreach (var nd in renders)
            {
                Material[] nms = nd.materials;
                for (int i = 0; i < nms.Length; i++)
                {
                    for (int j = 0; j < colorNames.Length; j++)
                    {
                        Color32 origColor;
                        if (nms[i].HasProperty(colorNames[j]) && MeshMatireOrigColors.TryGetValue(OrigColorKey(nms[i], colorNames[j]), out origColor))
                        { 
                            nms[i].SetColor(colorNames[j], origColor);
                        }
                    }
                }
            }

        }

        // Clearing after the write-back ends the pairing; a second restore finds nothing to do
        // until the next change.
        SkinneMatireOrigColors.Clear();
        MeshMatireOrigColors.Clear();
        ChangeDuiXiang = null;
    }

    public void ChangeGobjMatireColor(GameObject GobjModel,Color32 ChangeColor ,string[] colorNames)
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

        // Replaces any earlier target without clearing the dictionaries, so if a second object is
        // changed before restoring, only the new object gets its colours back.
        ChangeDuiXiang = GobjModel;
        SkinnedMeshRenderer[] AllSkinnedMeshRenderers = GobjModel.GetComponentsInChildren<SkinnedMeshRenderer>();
        MeshRenderer[] AllMeshRenderers = GobjModel.GetComponentsInChildren<MeshRenderer>();
        //给物体设置对应颜色

        Color curColor = new Color(ChangeColor.r / 255f, ChangeColor.g / 255f, ChangeColor.b / 255f, ChangeColor.a / 255f);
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
                        if (!SkinneMatireOrigColors.ContainsKey(OrigColorKey(tmpMat, SetName)))
                        { 
                            Color32 oldColor = (Color32)tmpMat.GetColor(SetName);
                            // The tint takes the material's own original alpha, so only RGB
                            // changes; curColor is shared across the loops, so an already stored
                            // property reuses whatever alpha was written last.
                            curColor.a = oldColor.a / 255f;
                            SkinneMatireOrigColors.Add(OrigColorKey(tmpMat, SetName), oldColor);
                        }
                        // Set even when an original is already stored, so calling change again
                        // retints without losing the first original.
                        tmpMat.SetColor(SetName, curColor);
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
                        //储存原有颜色
                        if (!MeshMatireOrigColors.ContainsKey(OrigColorKey(tmpMat, SetName)))
                        {
                            Color32 oldColor = (Color32)tmpMat.GetColor(SetName);
                            curColor.a = oldColor.a / 255f;
                            MeshMatireOrigColors.Add(OrigColorKey(tmpMat, SetName), oldColor);
                        }
                        tmpMat.SetColor(SetName, curColor);
                    }
                }
            }
        }
    }
}
