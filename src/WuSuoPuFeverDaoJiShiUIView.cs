/*
 * Fever countdown view that adds a progress slider to the base countdown view.
 */
using UnityEngine;
using BrireRel;

public class WuSuoPuFeverDaoJiShiUIView : DaoJiShiBaseView {
    [SerializeField]
    private UISlider DaoJiShiJinDu;

    public void SetDaoJiShiJinDu(float value) {
        UIViewEx.SetValueEx(DaoJiShiJinDu, value);
    }
}
