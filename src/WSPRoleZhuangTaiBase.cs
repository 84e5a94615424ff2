/*
 * Base for role state components. Starting and ending a state toggles the whole object, and
 * ownership swaps two child objects. The remaining state hooks do nothing.
 */
using UnityEngine;

public abstract class WSPRoleZhuangTaiBase : MonoBehaviour, IZhuangTai
{
    [SerializeField] private GameObject gobjIsOwn;
    [SerializeField] private GameObject gobjNotOwn;

    public void SetOwnState(bool isOwn)
    {
        // The two objects are always set opposite to each other, so exactly one of them is active.
        gobjIsOwn.SetActive(isOwn);
        gobjNotOwn.SetActive(!isOwn);
    }

    public void ZhuanTaiStart()
    {
        gameObject.SetActive(true);
    }

    public void ZhuangTaiEnd()
    {
        gameObject.SetActive(false);
    }

    public void ZhuangTaiRestart()
    {
    }

    public void InStateUpdateDo()
    {
    }

    public void InStatLateUpDateDo()
    {
    }

    public void PauseAnimation(bool isPause)
    {
    }
}
