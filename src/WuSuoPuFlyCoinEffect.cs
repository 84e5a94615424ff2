/*
 * Pooled flying-coin effect for each role. Each public entry point picks one of five prefab paths
 * and calls ShowFlyCoinEffect. That method sets up the object inside the pool's callback: it
 * parents and resets the transform, sets the coin type, stores the completion action and toggles
 * audio. InvokeAddXinPianEffect runs the stored action, and OnFinishDongHua returns the object to
 * the pool.
 */
using System;
using UnityEngine;


public class WuSuoPuFlyCoinEffect : WuSuoPuXinPianUIView
{
    [SerializeField]
    private AudioPlayTool _audioPlayTool;

    /// <summary>
    /// One pool path per role, chosen by the matching ShowFlyCoinEffect method.
    /// </summary>
    const string PrefabName_Letty = "BigEvent/WuSuoPu/FlyCoin-Letty";
    const string PrefabName_FreeStyle = "BigEvent/WuSuoPu/FlyCoin-FreeStyle";
    const string PrefabName_Work = "BigEvent/WuSuoPu/FlyCoin-Work";
    const string PrefabName_KuLou = "BigEvent/WuSuoPu/FlyCoin-KuLou";
    const string PrefabName_Lian = "BigEvent/WuSuoPu/FlyCoin-Lian";

    /// <summary>
    /// Holds the onFinishDongHua action passed to the public methods; InvokeAddXinPianEffect runs
    /// it.
    /// </summary>
    private Action mAddXinPianEffect;

    public static void ShowFlyCoinEffectLetty(Transform parent, WuSuoPuXinPianType type, bool canPlayAudio, Action onFinishDongHua = null)
    {
        ShowFlyCoinEffect(parent, PrefabName_Letty, type, canPlayAudio, onFinishDongHua);
    }

    public static void ShowFlyCoinEffectFreeStyle(Transform parent, WuSuoPuXinPianType type, bool canPlayAudio, Action onFinishDongHua = null)
    {
        ShowFlyCoinEffect(parent, PrefabName_FreeStyle, type, canPlayAudio, onFinishDongHua);
    }

    public static void ShowFlyCoinEffectWork(Transform parent, WuSuoPuXinPianType type, bool canPlayAudio, Action onFinishDongHua = null)
    {
        ShowFlyCoinEffect(parent, PrefabName_Work, type, canPlayAudio, onFinishDongHua);
    }

    public static void ShowFlyCoinEffectKuLou(Transform parent, WuSuoPuXinPianType type, bool canPlayAudio, Action onFinishDongHua = null)
    {
        ShowFlyCoinEffect(parent, PrefabName_KuLou, type, canPlayAudio, onFinishDongHua);
    }

    public static void ShowFlyCoinEffectLian(Transform parent, WuSuoPuXinPianType type, bool canPlayAudio, Action onFinishDongHua = null)
    {
        ShowFlyCoinEffect(parent, PrefabName_Lian, type, canPlayAudio, onFinishDongHua);
    }

    static void ShowFlyCoinEffect(Transform parent, string prefabName, WuSuoPuXinPianType type, bool canPlayAudio, Action addXinPianEffect)
    {
        ObjectPool.DefaultObjectPool.GetObjectFromPool(prefabName, gameobject =>
        {
            // Kept inactive while being configured and activated only at the end, so it becomes
            // visible with the new parent, coin type and audio setting already applied.
            gameobject.SetActive(false);
            var gobj = gameobject;
            // Local position, rotation and scale are reset so the effect sits at the parent's
            // origin, whatever state the pooled object had before.
            gobj.transform.parent = parent;
            gobj.transform.localPosition = Vector3.zero;
            gobj.transform.localEulerAngles = Vector3.zero;
            gobj.transform.localScale = Vector3.one;
            var wuSuoPuFlyCoinEffect = gobj.GetComponent<WuSuoPuFlyCoinEffect>();
            wuSuoPuFlyCoinEffect.SetXinPianState(type);
            wuSuoPuFlyCoinEffect.mAddXinPianEffect = addXinPianEffect;
            // Disabling the component turns off this effect's audio when canPlayAudio is false.
            wuSuoPuFlyCoinEffect._audioPlayTool.enabled = canPlayAudio;
            gobj.SetActive(true);
        });
    }

    private void InvokeAddXinPianEffect()
    {
        mAddXinPianEffect?.Invoke();
    }

    /// <summary>
    /// Returns the object to the pool, where later calls reuse it.
    /// </summary>
    private void OnFinishDongHua()
    {
        ObjectPool.DefaultObjectPool.returnObjectToPool(gameObject);
    }
}
