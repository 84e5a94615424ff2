/*
 * Closes the generic UIWidgetViewBase over UIWidget as a concrete class that adds no members.
 */
using UnityEngine;

public class UIWidgetView : UIWidgetViewBase<UIWidget>
{
    
}
