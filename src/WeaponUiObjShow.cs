/*
 * Switches a weapon display between a UI object and an on-role object. The UI object is active
 * only in the UI state and the role object only in the role state, and Awake starts in the UI
 * state.
 */
using BrireRel;
using UnityEngine;

public class WeaponUiObjShow : MonoBehaviour
{

    private enum ZuoLuoState
    {
        OnUi,
        OnRole
    }

    [SerializeField] private GameObject gobjOnUi = null;
    [SerializeField] private GameObject gobjOnRole = null;

    private void Awake()
    {
        ChangeState(ZuoLuoState.OnUi);
    }


    public void ChangeToRoleState()
    {
        ChangeState(ZuoLuoState.OnRole);
    }

    public void ResetStateToUi()
    {
        ChangeState(ZuoLuoState.OnUi);
    }

    private void ChangeState(ZuoLuoState _state)
    {
        UIViewEx.SetActiveEx(gobjOnUi, _state == ZuoLuoState.OnUi);
        UIViewEx.SetActiveEx(gobjOnRole, _state == ZuoLuoState.OnRole);
    }
}
