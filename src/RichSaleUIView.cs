/*
 * Sale item view that adds nothing to the base's serialized buttons and countdown.
 */
using BrireRel;
using UnityEngine;
using UnityEngine.UI;

public class RichSaleUIView : SaleItemUIViewBase
{
}
