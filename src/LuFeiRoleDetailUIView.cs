/*
 * View for a role's detail panel with a progress bar: it writes the level as "Lv.N" and the
 * multiplier as a percent, and toggles the makeup button's red dot.
 */
using System;
using BrireRel;
using UnityEngine;

public class LuFeiRoleDetailUIView : UIJinDuTiaoView
{
    [SerializeField] private UILabel LabRoleLevel;
    [SerializeField] private UILabel LabRoleMultiper;
    [SerializeField] private GameObject MakeUpButtonRedPoint;

    public void SetLabRoleLevel(int level)
    {
        UIViewEx.SetTextEx(LabRoleLevel,string.Format("Lv.{0}",level));
    }
    
    public void SetLabRoleMultiper( float mutiple)
    {
        // The multiplier is scaled to a percent and converted to an int, e.g. 0.25 shows "+25%".
        UIViewEx.SetTextEx(LabRoleMultiper,string.Format("+{0}%",Convert.ToInt32(mutiple*100)));
    }

    public void ShowMakeUpRedPoint(bool show)
    {
        UIViewEx.SetActiveEx(MakeUpButtonRedPoint, show);
    }
}
