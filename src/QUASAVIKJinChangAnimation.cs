/*
 * Lets any code start the "QuasavikAnima" clip on a left and a right Animation on every enabled
 * instance, through one static event. After starting, each instance polls until the left clip
 * stops, then re-enables audio through AudioPlayTool.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class QUASAVIKJinChangAnimation : MonoBehaviour {
    [SerializeField] Animation leftQUASAVIKAnimation;
    [SerializeField] Animation rightQUASAVIKAnimation;
    
    static event System.Action play;
    public static void PlayQUASAVIKJinChangAniamtion()
    {
        if (play != null)
        {
            play.Invoke();
        }
    }

    void OnEnable()
    {
        // The subscription lasts only while the component is enabled, so a disabled instance
        // ignores the static play call.
        play += InnerPlayQUASAVIKJinChangAniamtion;
    }

    void OnDisable()
    {
        play -= InnerPlayQUASAVIKJinChangAniamtion;
        // Stopping by string name works only because the coroutine was started by the same string.
        StopCoroutine("DelaySetCanPlayAudio");
    }

    void InnerPlayQUASAVIKJinChangAniamtion()
    {
        leftQUASAVIKAnimation.Play("QuasavikAnima");
        rightQUASAVIKAnimation.Play("QuasavikAnima");
        StartCoroutine("DelaySetCanPlayAudio");
    }

    IEnumerator DelaySetCanPlayAudio()
    {
        // It waits one frame before polling isPlaying. Only the left animation is checked, and it
        // decides when audio resumes.
        yield return null;
        while (leftQUASAVIKAnimation.isPlaying)
        {
            yield return null;
        }
        AudioPlayTool.SetCanPlayAudio(true);
    }
}
