/*
 * Writes three outline correction values into the _ZSmooth, _Offset1 and _Offset2 properties of
 * every material on this object's Renderer. OpenZCorrection remembers the values it writes,
 * ResetZCorrection forgets them and writes zeros, and ResetZCorrectionToCurValue reapplies the
 * remembered values, or zeros if there are none.
 */
using UnityEngine;

/// <summary>
/// 割边描边（Toony Colors Pro 2 的 Desktop (Rim) Outline 材质）的 Z 值修正：
/// 打开时把修正值写进本物体渲染器的所有材质，重置时写回 0
/// </summary>
public class DesktopRimOutlineController : MonoBehaviour
{
    public class CorrectionValue
    {
        public float Correction;
        public float Offset1;
        public float Offset2;
    }

    /// <summary>
    /// Null means correction is off; ResetZCorrectionToCurValue then writes zeros.
    /// </summary>
    private CorrectionValue curValue;

    public void OpenZCorrection(float Correction = 0f, float Offset1 = 0f, float Offset2 = 0f)
    {
        curValue = new CorrectionValue { Correction = Correction, Offset1 = Offset1, Offset2 = Offset2 };
        SetMaterials(curValue);
    }

    public void ResetZCorrection()
    {
        curValue = null;
        SetMaterials(new CorrectionValue());
    }

    /// <summary>
    /// 部件换了材质后，把当前的修正值重新写进去，并返回当前值
    /// </summary>
    public CorrectionValue ResetZCorrectionToCurValue()
    {
        CorrectionValue value = curValue ?? new CorrectionValue();
        SetMaterials(value);
        return value;
    }

    private void SetMaterials(CorrectionValue value)
    {
        Renderer rend = GetComponent<Renderer>();
        // Without a Renderer nothing is written, though curValue has already been updated.
        if (rend == null)
        {
            return;
        }
        foreach (Material mat in rend.materials)
        {
            mat.SetFloat("_ZSmooth", value.Correction);
            mat.SetFloat("_Offset1", value.Offset1);
            mat.SetFloat("_Offset2", value.Offset2);
        }
    }
}
