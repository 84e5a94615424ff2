/*
 * Serializable hue, saturation and value adjustment; inspector sliders bound hue to -180..180 and
 * the other two to -100..100.
 */
using UnityEngine;

[System.Serializable]
public class HueSVal
{
    [Range(-180, 180)]
    public float hue;

    [Range(-100, 100)]
    public float saturation;

    [Range(-100, 100)]
    public float value;

    public HueSVal()
    {
    }

    public HueSVal(float h, float s, float v)
    {
        hue = h;
        saturation = s;
        value = v;
    }
}
