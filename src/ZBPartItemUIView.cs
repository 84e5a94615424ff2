/*
 * Adds no members; all behaviour comes from ZBItemUIViewBase.
 */
using UnityEngine;

public class ZBPartItemUIView : ZBItemUIViewBase
{
}
