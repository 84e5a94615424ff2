/*
 * Shows one blind box. Init picks the box model matching the name, hides the opened contents
 * behind the unknown box, and sets the sound the animation event will play. PlayOpenAnimation
 * enables the rotation animation at the given speed. ShakeBox builds one shake tween and replays
 * it on later calls. A click kills that tween before the stored callback runs.
 */
using UnityEngine;
using DG.Tweening;
using BrireRel;

public class TurnBoxItemUIView : MonoBehaviour
{
    [SerializeField]
    GameObject SBox;
    [SerializeField]
    GameObject ABox;
    [SerializeField]
    GameObject BBox;
    [SerializeField]
    GameObject CBox;
    [SerializeField]
    GameObject BoxParent;
    [SerializeField]
    GameObject UnknowBox;
    [SerializeField]
    GameObject GobjParticle;
    [SerializeField]
    Animation mAnimation;
    [SerializeField]
    private TurnBoxItemAnimationEvent animationEvent;
    [SerializeField]
    BoxCollider buttonCollider;
    System.Action mOnClickBox;
    Tweener shakeRotation;
    public void Init(string boxName, System.Action onClickBox)
    {
        SBox.SetActiveEx(boxName.Equals("BlindBox1"));
        ABox.SetActiveEx(boxName.Equals("BlindBox2"));
        BBox.SetActiveEx(boxName.Equals("BlindBox3"));
        CBox.SetActiveEx(boxName.Equals("BlindBox4"));
        // BlindBox1 maps to SuperVo and BlindBox2 to lucky; any other name gets an empty string,
        // so SuperVO plays nothing.
        animationEvent.SetAudioName(boxName.Equals("BlindBox1")? "SuperVo" :( boxName.Equals("BlindBox2")?"lucky":""));
        mOnClickBox = onClickBox;
        mAnimation.enabled = false;
        BoxParent.SetActiveEx(false);
        UnknowBox.SetActive(true);
        GobjParticle.SetActive(false);
    }
    public void PlayOpenAnimation(float speed)
    {
        mAnimation["xuanzhuanBox"].speed = speed;
        mAnimation.enabled = true;
        // Turns the object off and back on after the Animation was enabled and its clip speed set.
        this.gameObject.SetActiveEx(false);
        this.gameObject.SetActiveEx(true);
    }
    public void EnableCollider(bool enable)
    {
        buttonCollider.enabled = enable;
    }
    public void ShakeBox(TweenCallback onComplete)
    {
        // The tween is built only once, so on later calls the onComplete argument is ignored and
        // the first callback stays attached.
        if (shakeRotation == null)
        {
            float duration = 1;
            float strength = 30f;
            int vibrato=5;
            float randomness = 0;
            shakeRotation = transform.DOShakeRotation(duration, strength, vibrato, randomness).OnComplete(onComplete);
        }
        shakeRotation.Play();
     
    }

    void ClickShowBox()
    {
        KillTweener();
        mOnClickBox?.Invoke();
    }

    void KillTweener()
    {
        if (shakeRotation != null)
        {
            if (shakeRotation.IsActive() && shakeRotation.IsPlaying())
            {
                // Kill(true) completes the shake before killing it, so its OnComplete callback
                // fires before the click callback.
                shakeRotation.Kill(true);
            }
            // Cleared even if it was not playing, so the next ShakeBox builds a new tween with the
            // new callback.
            shakeRotation = null;
        }
    }
}
