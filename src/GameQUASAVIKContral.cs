/*
 * Calling ShowGameQUASAVIKAnimation plays the "SNYGOPEN" clip on every enabled instance through a
 * static event, and each instance re-enables audio through AudioPlayTool once its clip stops
 * playing.
 */
using System.Collections;
using UnityEngine;

public class GameQUASAVIKContral : MonoBehaviour
{
    /// <summary>
    /// Static, so one call reaches all subscribed instances; with none subscribed the call does
    /// nothing.
    /// </summary>
    private static event System.Action play;

    public static void ShowGameQUASAVIKAnimation()
    {
        play?.Invoke();
    }

    [SerializeField]
    private Animation QUASAVIKAnimation;

    private void OnEnable()
    {
        play += InnerShowGameQUASAVIKAnimation;
    }
    private void OnDisable()
    {
        play -= InnerShowGameQUASAVIKAnimation;
        // Stopped by name because the coroutine was started by name; otherwise its string-based
        // stop would not match.
        StopCoroutine("DelaySetCanPlayAudio");
    }

    private void InnerShowGameQUASAVIKAnimation()
    {
        QUASAVIKAnimation.Play("SNYGOPEN");
        StartCoroutine("DelaySetCanPlayAudio");
    }

    IEnumerator DelaySetCanPlayAudio()
    {
        yield return null;
        while (QUASAVIKAnimation.isPlaying)
        {
            yield return null;
        }
        // Not reached if the object is disabled before the clip ends.
        AudioPlayTool.SetCanPlayAudio(true);
    }
}
