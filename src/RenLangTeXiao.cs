/*
 * Plays a staggered entrance animation over a set of rows. At Awake it collects the first child of
 * each child under a parent and snaps each one to a configured start pose. DoPlay then tweens them
 * one after another back to zero local position, zero rotation and unit scale. Playback starts on
 * every enable or through DoPlayGogo. It is stopped, and the tweens on the cached targets killed,
 * on disable, destroy or DoPlayEnd; the cache and row wait come from DoInit.
 */
using System.Collections.Generic;
using System.Collections;
using UnityEngine;
using DG.Tweening;
using BrireRel;

//人浪特效


public class RenLangTeXiao : MonoBehaviour
{
    private AudioService mAudioService => JinxServiceFactory.SharedJinxServiceFactory().GetAudioService();


    [CustomLabel("父节点")]
    [SerializeField] private Transform parent = null;

    [CustomLabel("Position")]
    [SerializeField] private Vector3 Posvector;

    [CustomLabel("Rotation")]
    [SerializeField] private Vector3 Rotvector;

    [CustomLabel("时间（秒）")]
    [SerializeField] private float Poduration = 0.25f;

    [CustomLabel("时间（秒）")]
    [SerializeField] private float Rotduration = 0.25f;

    [CustomLabel("Scale")]
    [SerializeField] private Vector3 Scalvector = Vector3.one;

    [CustomLabel("时间（秒）")]
    [SerializeField] private float Sacleduration = 0.25f;

    /// <summary>
    /// Read only once, in DoInit, to build the shared wait, so changing it later has no effect.
    /// </summary>
    [CustomLabel("每列间隔时间（秒）")]
    [SerializeField] private float rowDuration = 0.02f;

    [CustomLabel("包含未激活的节点")]
    [SerializeField] private bool includeinactive;

    /// <summary>
    /// When set, each target is hidden at the start pose and shown again as its tween begins.
    /// </summary>
    [CustomLabel("是否需要起步隐藏")]
    [SerializeField] private bool StarHide = true;



    [CustomLabel("是否使用曲线")]
    [SerializeField] private bool QuXian;

    [CustomLabel("曲线设置")]
    [SerializeField] private AnimationCurve animationCurve;

    [CustomLabel("是否播放音效")]
    [SerializeField] private bool AudioOrNot = false;

    [CustomLabel("音频名称")]
    [SerializeField] private string NameOfVideo = "KejiTaskIn";

    [CustomLabel("音频音量")]
    [SerializeField] private float VideoYinLiang = 1f;


    //缓存
    private List<Transform> cache;
    private YieldInstruction yieldInstruction;


    private void Awake()
    {
        DoInit();
    }

    private void OnEnable()
    {
        // Started by name so StopCoroutine with the same string can stop it.
        StartCoroutine("DoPlay");
    }
    
    private void OnDisable()
    {
        StopCoroutine("DoPlay");
        for (int i = 0; i < cache.Count; i++)
        {
            // Kills tweens targeting the cached transform, which all three tweens made in MoveY
            // use.
            DOTween.Kill(cache[i]);
        }
    }

    private void OnDestroy()
    {
        StopCoroutine("DoPlay");
        for (int i = 0; i < cache.Count; i++)
        {
            DOTween.Kill(cache[i]);
        }
    }


    void DoInit()
    {
        if (parent == null)
        {
            parent = transform;
        }

        if (QuXian == false)
        {
            // Without the curve option, any curve set in the Inspector is replaced by one going
            // from 0 at time 0 to 1 at time 1, so SetEase always has a curve.
            animationCurve = new AnimationCurve(new Keyframe(0f, 0f, 0f, 1f), new Keyframe(1f, 1f, 0f, 0f));
        }

        yieldInstruction = new WaitForSeconds(rowDuration);
        cache = new List<Transform>();

        int rowCnt = parent.childCount;

        for (int i = 0; i < rowCnt; i++)
        {
            // Each row needs at least one child, and only its first child is animated.
            var inactive = parent.GetChild(i).GetChild(0);

            // Activity is checked before SetPos may hide the target, so the animated set is fixed
            // by each target's state at Awake.
            if (includeinactive || inactive.gameObject.activeSelf)
            {
                cache.Add(inactive);
                SetPos(inactive);                
            }
        }
    }

    protected virtual IEnumerator DoPlay()
    {
        //防止脚本重新启动
        for (int i = 0; i < cache.Count; i++)
        {
            // Resetting every target first makes a restart begin from the start pose rather than
            // mid-tween.
            SetPos(cache[i]);
        }

        for (int i = 0; i < cache.Count; i++)
        {
            MoveY(cache[i]);
            // Row i starts i times rowDuration after the first, so with 0.02 s the tenth row
            // starts about 0.18 s later, rounded to frames.
            yield return yieldInstruction;
        }
    }

    void SetPos(Transform target)
    {
        if (StarHide)
        {
            target.gameObject.SetActive(false);
        }
        target.localPosition = Posvector;
        target.localEulerAngles = Rotvector;
        target.localScale = Scalvector;
    }

    void MoveY(Transform target)
    {
        if (StarHide)
        {
            target.gameObject.SetActive(true);
        }
        target.DOLocalMove(Vector3.zero, Poduration, false).SetEase(animationCurve);
        target.DOLocalRotate(Vector3.zero, Rotduration).SetEase(animationCurve);
        target.DOScale(Vector3.one, Sacleduration).SetEase(animationCurve);
        
        if(AudioOrNot)
        {
            // Stopping the clip first makes each row restart the sound instead of layering it.
            JinxServiceFactory.SharedJinxServiceFactory().GetAudioService().StopAudio(NameOfVideo);
            JinxServiceFactory.SharedJinxServiceFactory().GetAudioService().PlaytAudio(NameOfVideo, VideoYinLiang);
        }
            
       
    }

    public void DoPlayGogo()
    {
        StartCoroutine("DoPlay");
    }

    public void DoPlayEnd()
    {
        StopCoroutine("DoPlay");
        for (int i = 0; i < cache.Count; i++)
        {
            DOTween.Kill(cache[i]);
        }
    }
}
