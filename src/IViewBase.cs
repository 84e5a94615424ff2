/*
 * Declares view lifecycle steps: init, show, hide and destroy, all parameterless.
 */
using UnityEngine;

public interface IViewBase 
{
    void DoInit();
    void DoShow();
    void DoHide();
    void DoDestroy();
}
