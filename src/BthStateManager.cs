/*
 * Keeps one global frozen flag and the object that last set it. When no owner is recorded or the
 * flag is false, any caller may set the flag and become owner; while it is true, only the owner
 * can change it.
 */
using UnityEngine;

public static class BthStateManager
{
    private static bool ButtonISFreezy;
    private static object Contraller;

    public static void SetButtonFreezyStatus(bool isFreezy, object _Contraller)
    {
        if (Contraller == null)
        {
            ButtonISFreezy = isFreezy;
            Contraller = _Contraller;
        }
        else
        {
            if (ButtonISFreezy == false)
            {
                ButtonISFreezy = isFreezy;
                Contraller = _Contraller;
            }
            else
            {
                if (Contraller == _Contraller)
                {
                    ButtonISFreezy = isFreezy;
                }
            }
        }
    }
}
