/*
 * Empty view model that ties JXDGSaleCunQianGuangView to the ViewModeBase lifecycle; both hooks do
 * nothing.
 */
using BrireRel;
using UnityEngine;

[RequireComponent(typeof(JXDGSaleCunQianGuangView))]
public class JXDGSaleCunQianGuangViewModel : ViewModeBase<JXDGSaleCunQianGuangView>
{
    protected override void OnInite()
    {
    }

    protected override void OnRest()
    {
    }
}
