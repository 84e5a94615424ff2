/*
 * Fixes the generic preset-row base to the concrete row view, which must sit on the same
 * GameObject.
 */
using BrireRel;
using UnityEngine;

[RequireComponent(typeof(ShanZhiYuSheItemListUIView))]
public class ShanZhiYuSheItemListUIViewModel : ShanZhiYuSheItemListUIViewModelBase<ShanZhiYuSheItemListUIView>
{
}
