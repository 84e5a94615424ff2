/*
 * Fades a renderer's material through its _TotalAlpha float in answer to the same hide and show
 * notifications. A refresh notification sets the value to 1 at once.
 */
using UnityEngine;
using DG.Tweening;
public class JinXUiTweenCundangdian : MonoBehaviour
{
    [HideInInspector]
    public float renderShaderMaterialAlph;
    Material material;

    void Awake()
    {
        NotificationCenter.DefaultCenter.AddObserver(this, JinXNotificationConstant.JINX_UI_ALPHA_REFRESH);
        NotificationCenter.DefaultCenter.AddObserver(this, JinXNotificationConstant.JINX_UI_ALPHA_HIDE);
        NotificationCenter.DefaultCenter.AddObserver(this, JinXNotificationConstant.JINX_UI_ALPHA_SHOW);

        // sharedMaterial is changed in place, so every renderer sharing the material fades
        // together.
        material = GetComponent<Renderer>().sharedMaterial;
    }

    void JinxUiAlphaRefresh()
    {
        renderShaderMaterialAlph = 1;
        SetMarticleTintColor();
    }

    void JinxUiAlphaHide(Notification notif)
    {
        var time = (float)notif.data["time"];
        // Each fade first jumps to its start value, 1 here and 0 in show, and OnUpdate copies the
        // tweened field into the material on every step.
        renderShaderMaterialAlph = 1;
        DOTween.To(() => renderShaderMaterialAlph, x => renderShaderMaterialAlph = x, 0f, time).OnUpdate(SetMarticleTintColor);
    }

    void JinxUiAlphaShow(Notification notif)
    {
        var timeShow = (float)notif.data["timeShow"];
        renderShaderMaterialAlph = 0;
        DOTween.To(() => renderShaderMaterialAlph, x => renderShaderMaterialAlph = x, 1f, timeShow).OnUpdate(SetMarticleTintColor);
    }
    void SetMarticleTintColor() 
    {
        material.SetFloat("_TotalAlpha", renderShaderMaterialAlph);  
    }
}
