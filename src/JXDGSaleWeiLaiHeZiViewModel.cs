/*
 * Empty view model that binds JXDGSaleWeiLaiHeZiView to ViewModeBase; both lifecycle hooks do
 * nothing.
 */
using BrireRel;
using UnityEngine;

[RequireComponent(typeof(JXDGSaleWeiLaiHeZiView))]
public class JXDGSaleWeiLaiHeZiViewModel : ViewModeBase<JXDGSaleWeiLaiHeZiView>
{
    protected override void OnInite()
    {
    }

    protected override void OnRest()
    {
    }
}
