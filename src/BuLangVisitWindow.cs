/*
 * Declares a window type that adds nothing to WindowManagerBase.
 */
using BrireRel;
using UnityEngine;

public class BuLangVisitWindow : WindowManagerBase
{
    public BuLangVisitWindow() : base()
    {
    }
}
