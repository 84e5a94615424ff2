/*
 * Keeps the tab buttons under _tranjYeQianList in sync. Inite shows every child tab unselected.
 * SetChooseYeQianState deselects the current tab and selects the child whose type matches.
 * RefreshYeQianRedPoint sets the red dot on the first matching child.
 */
using UnityEngine;
using BrireRel;

public class GongChangYeQianManager : MonoBehaviour
{
    [SerializeField] Transform _tranjYeQianList;
    /// <summary>
    /// Null until the first selection; afterwards it holds the highlighted tab.
    /// </summary>
    GongChangYeQianViewModel CurChooseYeQian;

    public void Inite()
    {
        _tranjYeQianList.gameObject.SetActiveEx(true);
        for (int i = 0; i < _tranjYeQianList.childCount; i++)
        {
            _tranjYeQianList.GetChild(i).gameObject.SetActiveEx(true);
            // Every child must carry a GongChangYeQianViewModel, otherwise GetComponent returns
            // null and the calls below throw.
            var yeqian= _tranjYeQianList.GetChild(i).GetComponent<GongChangYeQianViewModel>();
            yeqian.ShowView(true);
            yeqian.SetButtonState(false);
        }
    }

    public void SetChooseYeQianState(GCHDYeQianType CurChooseType)
    {
        if (CurChooseYeQian != null)
        {
            if (CurChooseYeQian.GetCurYeQianTyp() == CurChooseType)
            {
                return;
            }
            CurChooseYeQian.SetButtonState(false);
        }
        // If no child matches, CurChooseYeQian keeps its previous tab, which is then selected
        // again; if nothing was chosen yet, the next line throws.
        GetCurYeQianVM(CurChooseType);
        CurChooseYeQian.SetButtonState(true);
    }

    public void GetCurYeQianVM(GCHDYeQianType CurChooseType)
    {
        for (int i = 0; i < _tranjYeQianList.childCount; i++)
        {
            var yeqian = _tranjYeQianList.GetChild(i).GetComponent<GongChangYeQianViewModel>();
            if (yeqian.GetCurYeQianTyp() == CurChooseType)
            {
                CurChooseYeQian = yeqian;
                return;
            }
        }
    }

    /// <summary>
    /// Stops at the first child whose type matches; later children with the same type are not
    /// updated.
    /// </summary>
    public void RefreshYeQianRedPoint(GCHDYeQianType CurChooseType, bool haveRedPoint)
    {
        for (int i = 0; i < _tranjYeQianList.childCount; i++)
        {
            var yeqian = _tranjYeQianList.GetChild(i).GetComponent<GongChangYeQianViewModel>();
            if (yeqian.GetCurYeQianTyp() == CurChooseType)
            {
                yeqian.SetHaveRedPoint(haveRedPoint);
                return;
            }
        }
    }

}
