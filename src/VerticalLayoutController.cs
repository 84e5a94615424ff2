/*
 * UIGrid subclass with no members of its own; it behaves exactly as UIGrid.
 */
using UnityEngine;

public class VerticalLayoutController : UIGrid
{
}
