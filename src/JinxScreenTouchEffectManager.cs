/*
 * Shows a click particle effect at a screen position when notified, hides it on request, and keeps
 * the particles' speed independent of Time.timeScale. Start caches the first child as the effect,
 * the Camera_Lv3 camera and each particle system's base speed, then subscribes to the show, hide
 * and speed-refresh notifications that drive the other methods.
 */
using UnityEngine;

public class JinxScreenTouchEffectManager : MonoBehaviour {

    public static string POSITION_KEY = "position";
    private GameObject clickEffect;
    private Vector3 ScreenTouchworldpos;
    private Vector3 ScreenTouchlocalPos;
    private Camera ScreenTouchcam;

    //粒子速度改成变速组件修改因为在变速写入会被受时间影响再乘就不对
    private ParticleSystem [] _ClickEffectPartical;
    /// <summary>
    /// Parallel to _ClickEffectPartical: entry i holds the speed that system i had at Start.
    /// </summary>
    private float[] _BaseSimulationSpeed;

    // Use this for initialization
    void Start ()
    {
        clickEffect = transform.GetChild(0).gameObject;
        ScreenTouchcam = GameObject.Find("Camera_Lv3").GetComponent<Camera>();
        clickEffect.SetActive(false);

        //粒子速度改成变速组件修改因为在变速写入会被受时间影响再乘就不对
        _ClickEffectPartical=transform.GetComponentsInChildren<ParticleSystem>();
        _BaseSimulationSpeed = new float[_ClickEffectPartical.Length];
        for (int i = 0; i < _ClickEffectPartical.Length; i++)
            _BaseSimulationSpeed[i] = _ClickEffectPartical[i].main.simulationSpeed;
        
        NotificationCenter.DefaultCenter.AddObserver(this, JinXNotificationConstant.JINX_UI_SHOW_CLICK_EFFECT);
        NotificationCenter.DefaultCenter.AddObserver(this, JinXNotificationConstant.JINX_UI_RFRESH_CLICK_EFFECT_SPEED);
        NotificationCenter.DefaultCenter.AddObserver(this, JinXNotificationConstant.JINX_UI_HIDE_CLICK_EFFECT);
    }

    /// <summary>
    /// Maps the screen point to world space through Camera_Lv3, then into the parent's local space,
    /// keeping the effect's own z. Turning it off, then on, restarts an effect that is already
    /// showing.
    /// </summary>
    void ShowWaveEffect(Vector3 screenPos)
    {
        ScreenTouchworldpos = ScreenTouchcam.ScreenToWorldPoint(screenPos);
        ScreenTouchlocalPos = clickEffect.transform.parent.InverseTransformPoint(ScreenTouchworldpos);
        clickEffect.transform.localPosition = new Vector3(ScreenTouchlocalPos.x, ScreenTouchlocalPos.y, clickEffect.transform.localPosition.z);
        clickEffect.SetActive(false);
        clickEffect.SetActive(true);
    }

    void ShowClickEffect(Notification notif)
    {
        // The notification data must hold a Vector3 under POSITION_KEY for this unboxing cast.
        ShowWaveEffect((Vector3) notif.data[POSITION_KEY]);
    }

    void HideClickEffect()
    {
        clickEffect.SetActive(false);
    }

    void RefreshParticalSpeed()
    {
        // Skipped at timeScale 0 or below to avoid dividing by zero. Example: base 1 at timeScale
        // 2 gives 0.5, so particles still play at base speed in real time.
        if (Time.timeScale <= 0f) return;
        for (int i = 0; i < _ClickEffectPartical.Length; i++)
        {
            var main = _ClickEffectPartical[i].main;
            
            //插入变速组件时还需要处理的TimeScale
            
             main.simulationSpeed = _BaseSimulationSpeed[i] / Time.timeScale; 
            
        }
    }

}
