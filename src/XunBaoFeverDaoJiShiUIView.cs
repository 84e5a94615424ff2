/*
 * Adds a progress slider to the base countdown view, set through SetDaoJiShiJinDu.
 */
using UnityEngine;

public class XunBaoFeverDaoJiShiUIView : DaoJiShiBaseView
{
    [SerializeField]
    private UISlider DaoJiShiJinDu;
    
    public void SetDaoJiShiJinDu(float value)
    {
        BrireRel.UIViewEx.SetValueEx(DaoJiShiJinDu, value);
    }
   
}
