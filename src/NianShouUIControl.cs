using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using BrireRel;

#if UNITY_EDITOR
#endif

public class NianShouUIControl : ViewBase
{
    [SerializeField]
    private GameObject Effect;

    [SerializeField]
    NianShouAnimatorEvent animator;

    private int mLastAttackedScaleX = -1;
    public void ShowParticle(bool show)
    {
        Effect.SetActiveEx(show);
    }

    public void PlayBeAttackedDongHua()
    {
        mLastAttackedScaleX = -mLastAttackedScaleX; 
        animator.PlayBeAttackedDongHua();
        transform.localScale = new Vector3(mLastAttackedScaleX,1,1);
    }
    public void PlayNianShouJinChangDongHua(System.Action OnFinishDongHua)
    {
        animator.PlayNianShouJinChangDongHua(OnFinishDongHua);
    }

    public void PlayNianShouTuiChangDongHua(System.Action OnFinishDongHua)
    {
        animator.PlayNianShouTuiChangDongHua(OnFinishDongHua);
    }

    public void DestorySelf()
    {
        GameObject.Destroy(gameObject);
    }
    public static NianShouUIControl Building(string path, Transform parent)
    {
        GameObject skillobj = Instantiate(Resources.Load("PrimitiveObjects/" + path)) as GameObject;
        skillobj.transform.parent = parent;
        skillobj.transform.localPosition = Vector3.zero;
        skillobj.transform.localEulerAngles = Vector3.zero;
        skillobj.transform.localScale = Vector3.one;
        return skillobj.GetComponent<NianShouUIControl>();
    }
}
