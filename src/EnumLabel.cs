/*
 * Attribute for enums or enum fields that holds a display label and optional integer orders, as
 * PropertyAttribute data for a Unity drawer.
 */
using UnityEngine;

[System.AttributeUsage(System.AttributeTargets.Field | System.AttributeTargets.Enum)]
public class EnumLabelAttribute : PropertyAttribute
{
    public string label;
    /// <summary>
    /// Starts empty so the label-only constructor leaves it non-null.
    /// </summary>
    public int[] orders = new int[0];

    /// <summary>
    /// 中文提示
    /// </summary>
    /// <param name="label">Label.</param>
    public EnumLabelAttribute(string label)
    {
        this.label = label;
    }

    /// <summary>
    /// 中文提示
    /// </summary>
    /// <param name="label">Label.</param>
    /// <param name="orders">Orders.</param>
    public EnumLabelAttribute(string label, params int[] orders)
    {
        this.label = label;
        // An explicit null argument replaces the empty default with null.
        this.orders = orders;
    }
}
