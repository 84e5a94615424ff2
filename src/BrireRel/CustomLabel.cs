/*
 * Field attribute carrying a display label and extra height, used on AnimationEventControl's
 * serialized fields.
 */
using UnityEngine;
namespace BrireRel;

[System.AttributeUsage(System.AttributeTargets.Field)]
public class CustomLabelAttribute : PropertyAttribute
{
    public string name;
    public float addHeight;

    public CustomLabelAttribute(string name, float addHeight = 0)
    {
        this.name = name;
        this.addHeight = addHeight;
    }
}
