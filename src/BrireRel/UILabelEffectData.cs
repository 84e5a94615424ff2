/*
 * Plain serializable data, so Unity can store these three fields and edit them in the Inspector.
 */
using System;
using UnityEngine;

namespace BrireRel
{
    /// <summary>
    /// 文本特效的一组设置（描边/阴影的样式、颜色、距离）
    /// </summary>
    [Serializable]
    public class UILabelEffectData
    {
        public UILabel.Effect effectStyle;
        public Color32 effectColor;
        public Vector2 effectDistance;
    }
}
