/*
 * Weapon sale banner view with no members beyond the shared banner view.
 */
using UnityEngine;

public class LiBaoBannerUIView_Weapon : LiBaoBannerUIView
{
}
