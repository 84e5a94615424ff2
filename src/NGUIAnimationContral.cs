/*
 * On each enable, DOTween linearly tweens a 0–255 RGBA vector from StartColor to TweenColor over
 * HottweenTime seconds, and every update writes it, scaled to 0–1, onto the UITexture's color.
 * Start uses the texture on this GameObject if none is assigned.
 */
using DG.Tweening;
using UnityEngine;

//箭头动画，一个精灵图或者Texture的提示动画
public class NGUIAnimationContral : MonoBehaviour
{
    public UITexture ContralUITexture;
    public Vector4 StartColor = new Vector4(0, 0, 0, 255);
    public Vector4 TweenColor = new Vector4(255, 255, 255, 255);
    public float HottweenTime;
    [HideInInspector]
    public Vector4 CurrenctColor; 

    void Start()
    {
        if (ContralUITexture == null) { ContralUITexture = transform.GetComponent<UITexture>(); }

    }
    public void OnEnable()
    {
        StartTweenColor();
    }

    void SetTexcutrueColor()
    {
        // Dividing each channel by 255 maps it to Unity's 0–1 color range; for example, 255
        // becomes 1 and 0 stays 0.
        ContralUITexture.color = new Vector4(CurrenctColor.x / 255f, CurrenctColor.y / 255f, CurrenctColor.z / 255f, CurrenctColor.w / 255f);
    }
    void StartTweenColor()
    {
        CurrenctColor = StartColor;
        DOTween.To(() => CurrenctColor, x => CurrenctColor = x, TweenColor, HottweenTime).SetEase(Ease.Linear).OnUpdate(SetTexcutrueColor);
    }
}
