/*
 * Concrete sale banner view with no members of its own; the equipment, hair and weapon banner
 * views derive from it.
 */
using UnityEngine;

public class LiBaoBannerUIView : LiBaoBannerUIViewBase
{
}
