/*
 * Tap target for fever mode. It exposes its collider bounds, its multiple type and a random x
 * position inside the collider's width. It can stop its alpha tween, resetting the sprite to fully
 * opaque, and it plays a sound effect.
 */
using System;
using UnityEngine;
using BrireRel;

public class WuSuoPuFeverTapTrigger : MonoBehaviour {
    [SerializeField]
    private BoxCollider myCollider;
    [SerializeField]
    private TweenAlpha tweenAlpha;
    [SerializeField]
    private WuSuoPuFeverMultipleType feverMultipleType;
    protected AudioService audioService {
        get {
            return JinxServiceFactory.SharedJinxServiceFactory().GetAudioService();
        }
    }
    public WuSuoPuFeverMultipleType FeverMultipleType {
        get {
            return feverMultipleType;
        }
    }

    public Bounds Bounds {
        get {
            return myCollider.bounds;
        }
    }

    public float centerX {
        get {
            // Uses the collider's local size added to the local position. For example, width 200
            // at local x 50 returns a value between -50 and 150.
            float half = myCollider.size.x / 2;
            float randomValue = UnityEngine.Random.Range(-half, half);
            return transform.localPosition.x + randomValue;
        }
    }
    public void EnableCurrentTweenAlpha(bool _enable) {
        tweenAlpha.enabled = _enable;
        if (!_enable) {
            // Resets alpha so a stopped tween does not leave the sprite partly faded.
            tweenAlpha.GetComponent<UISprite>().alpha = 1;
        }
    }

    public virtual void PlayAudio() {
        audioService.PlayYinXiao("SFX_BuyDiamond", 1f);
    }
}
