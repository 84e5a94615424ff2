/*
 * Holds only a list of material indices set in the editor; it has no logic of its own.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 丝袜预设上标出需要换材质的材质下标（JinxModeCompounder 换装时用）
/// </summary>
public class SiwaNeedChangeMaterial : MonoBehaviour
{
    public List<int> _needChangeIndex = new List<int>();
}
