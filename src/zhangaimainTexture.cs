/*
 * Puts a shared obstacle texture on the _MainTex of this object's renderer material, looking for
 * the renderer on the object itself and then on its children. On enable, it applies the texture
 * currently held by MgrSceneColor. A change notification gives a texture name, which is loaded and
 * applied when ready. Start registers this component as the observer for that notification.
 */
using DG.Tweening;
using UnityEngine;

public class zhangaimainTexture : MonoBehaviour
{
    public Renderer m_render;

    void Start()
    {
        if (m_render == null)
        {
            m_render = gameObject.GetComponent<Renderer>();
            if (m_render == null)
            {
                m_render = gameObject.GetComponentInChildren<Renderer>(true);
            }
        }
        NotificationCenter.DefaultCenter.AddObserver(this, JinXNotificationConstant.Notify_Change_ZhangaiTexture);
    }
    void OnEnable()
    {
        if (m_render == null) m_render = gameObject.GetComponent<Renderer>();
        if (m_render == null) m_render = gameObject.GetComponentInChildren<Renderer>(true);
        var tex=MgrSceneColor.instance.zhangaiTexture;
        ChangezhangaiTexture(tex);
    }
    private void SetTexture(Material mat, Texture texture)
    {
        // Materials whose shader lacks _MainTex are skipped.
        if (mat != null && mat.HasProperty("_MainTex"))
        {
            mat.SetTexture("_MainTex", texture);
        }
    }
    private void ChangezhangaiTexture(Texture texture)
    {
        if (m_render != null && texture != null)
        {
            // Renderer.material gives this renderer its own material instance, so objects sharing
            // the original material keep their texture.
            SetTexture(m_render.material, texture);
        }
    }
    private void NotifyChangeZhangaiTexture(Notification notifyData)
    {
        ResourceManager.LoadTexture((string)notifyData.data["texture"], ChangezhangaiTexture);
    }
    /// <summary>
    /// Returns the RoadMainTexture on the object and adds one if none exists; returns null for a
    /// missing object.
    /// </summary>
    public static RoadMainTexture Get(GameObject gobj)
    {
        if (!gobj) return null;
        RoadMainTexture param = gobj.GetComponent<RoadMainTexture>();
        if (param == null)
        {
            param = gobj.AddComponent<RoadMainTexture>();
        }
        return param;
    }
}
