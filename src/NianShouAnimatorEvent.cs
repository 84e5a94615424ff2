using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using BrireRel;

#if UNITY_EDITOR
#endif

public class NianShouAnimatorEvent : MonoBehaviour
{
    [SerializeField]
    private Animator animator;

    private const string BeAttackClipName = "JokerBoss_Hurt";
    private const string JinChangClipName = "JokerBOssShow";

    [SerializeField]
    private string JinChangeAudio = "";
    private const string TuiChangClipName = "JokerBoss_Die";
    public System.Action OnBeAttack;

    public System.Action OnFinishJinChang;

    public System.Action mOnFinishTuiChang;
    private void Awake()
    {
        AddJinChangEvent();
        AddTuiChangEvent();
    }

    void OnStartBeAttackDongHua()
    {
        if (OnBeAttack != null)
        {
            OnBeAttack();
            OnBeAttack = null;
        }
    }
    void AddJinChangEvent()
    {
        if (!string.IsNullOrEmpty(JinChangClipName))
        {
            var jinChangClip = animator.GetClip(JinChangClipName);
            jinChangClip.AddAnimationEvent("OnJinChangDongHua", jinChangClip.length);

            jinChangClip.AddAnimationEvent("PlayJinChangAudio", 0);
        }
    }
    void OnJinChangDongHua()
    {
       if (OnFinishJinChang != null)
       {
            OnFinishJinChang();
            OnFinishJinChang = null;
       }
    }

    void AddTuiChangEvent()
    {
        if (!string.IsNullOrEmpty(TuiChangClipName))
        {
            var tuiChangClip = animator.GetClip(TuiChangClipName);
            tuiChangClip.AddAnimationEvent("OnTuiChangDongHua", tuiChangClip.length);
        }
    }
    void OnTuiChangDongHua()
    {
        if (mOnFinishTuiChang != null)
        {
            mOnFinishTuiChang();
            mOnFinishTuiChang = null;
        }
    }
    public void PlayBeAttackedDongHua()
    {
        if (string.IsNullOrEmpty(BeAttackClipName))
        {
            Debug.Log("没有动画呀，就先不播了");
            return;
        }
        animator.Play(BeAttackClipName, 0, 0);
    }

    public void PlayNianShouJinChangDongHua(System.Action action)
    {
        if (string.IsNullOrEmpty(JinChangClipName))
        {
            Debug.Log("还没有进场动画呀，再等等吧");
            action?.Invoke();
            return;
        }
        OnFinishJinChang = action;
        animator.Play(JinChangClipName);
    }

    void PlayJinChangAudio()
    {
        JinxServiceFactory.SharedJinxServiceFactory().GetAudioService().StopAudio(JinChangeAudio);
        JinxServiceFactory.SharedJinxServiceFactory().GetAudioService().PlaytAudio(JinChangeAudio, 1f, false);
    }

    public void PlayNianShouTuiChangDongHua(System.Action action)
    {
        if (string.IsNullOrEmpty(TuiChangClipName))
        {
            Debug.Log("还没有退场动画呀，再等等吧");
            action?.Invoke();
            return;
        }
        mOnFinishTuiChang = action;
        animator.Play(TuiChangClipName);
    }
}
