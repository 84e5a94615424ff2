/*
 * Hair sale banner view with no members beyond the shared banner view.
 */
using UnityEngine;

public class LiBaoBannerUIView_Hair : LiBaoBannerUIView
{
}
