/*
 * Concrete badge view model that reuses the base refresh logic unchanged.
 */
using UnityEngine;

public class HuiZhangUIViewModel : AbsHuiZhangUIViewModel<HuiZhangUIView>
{
}
