/*
 * Applies the monster texture and rim colour chosen by m_emType to this object's renderer
 * material. On enable it reads both from MgrSceneColor's current values, and from Start on it is
 * registered with the notification center so that change notifications for the same texture type
 * repaint it. Init takes the renderer's shared material, so these edits reach every renderer that
 * uses that material.
 */
using UnityEngine;
using DG.Tweening;

public class MonsterMainTexture : MonoBehaviour
{
    [SerializeField]
    private Renderer m_render;
    public MonsterTextureType m_emType = MonsterTextureType.M14_armor_t;
    private Material m_mat;
    private bool m_isNewMat;

    // Use this for initialization
    void Start()
    {
        Init();
        NotificationCenter.DefaultCenter.AddObserver(this, JinXNotificationConstant.Notify_Change_MonsterTexture);
    }

    private void OnEnable()
    {
        // Unity calls OnEnable before Start, so Init first runs here; it only fills fields that
        // are still null, so the call in Start changes nothing afterwards.
        Init();
        Texture texture;
        switch (m_emType)
        {
            case MonsterTextureType.M14_armor_t:
                texture = MgrSceneColor.instance.monsterm14armorTexture;
                break;
            case MonsterTextureType.M14_t:
                texture = MgrSceneColor.instance.monsterm14Texture;
                break;
            case MonsterTextureType.M_t:
                texture = MgrSceneColor.instance.monsterm12Texture;
                break;
            // M_t and any other type both use the m12 texture.
            default:
                texture = MgrSceneColor.instance.monsterm12Texture;
                break;
        }

        Color lineColor = MgrSceneColor.instance.curMonsterRimColor;
        ChangeRoadTexture(texture);
        ChangeMonsterRim(lineColor);
    }

    private void OnDestroy()
    {
        if (m_isNewMat)
        {
            Destroy(m_mat);
            m_isNewMat = false;
        }
    }


    void Init()
    {
        if (m_render == null)
        {
            m_render = gameObject.GetComponent<Renderer>();

            if (m_render == null)
            {
                // The true argument includes inactive children, and the first renderer found is
                // used.
                m_render = gameObject.GetComponentInChildren<Renderer>(true);
            }
        }

        if (m_mat == null)
        {
            if (m_render)
            {
                m_mat = m_render.sharedMaterial;
            }
        }
    }

    void SetTexture(Material mat, Texture texture)
    {
        // Materials whose shader lacks the property are skipped, so the component also works on
        // materials without _MainTex.
        if (mat != null && mat.HasProperty("_MainTex"))
        {
            mat.SetTexture("_MainTex", texture);
        }
    }
    void SetMaterialRimColor(Material mat, Color curColor)
    {
        if (mat != null && mat.HasProperty("_RimColor"))
        {
            mat.SetColor("_RimColor", curColor);
        }
    }
    void SetTextureColor(Material mat, Color curColor)
    {
        if (mat != null && mat.HasProperty("_Color"))
        {
            mat.SetColor("_Color", curColor);
        }
    }

    void ChangeRoadTexture(Texture texture)
    {
        // A null texture is ignored rather than clearing _MainTex.
        if (m_mat != null && texture != null)
        {
            SetTexture(m_mat, texture);
        }
    }
    void ChangeMonsterColor(Color32 _color)
    {
        if (m_mat != null)
        {
            SetTextureColor(m_mat, _color);
        }
    }

    void ChangeMonsterRim(Color Rim)
    {
        if (m_mat != null)
        {
            SetMaterialRimColor(m_mat, Rim);
        }
    }
    void NotifyChangeMonsterTexture(Notification notifyData)
    {
        // Notifications for other texture types return early, so one broadcast changes only
        // monsters whose m_emType matches.
        if ((MonsterTextureType)notifyData.data["type"] != m_emType)
            return;
        Texture texture = notifyData.data["texture"] as Texture;
        Color lineColor = (Color)notifyData.data["MRimcolor"];
        ChangeRoadTexture(texture);
        ChangeMonsterRim(lineColor);
    }

    /// <summary>
    /// 获取，如果没有，那么添加
    /// </summary>
    /// <param name="gobj"></param>
    /// <returns></returns>
    public static RoadMainTexture Get(GameObject gobj)
    {
        if (!gobj)
        {
            return null;
        }
        RoadMainTexture road = gobj.GetComponent<RoadMainTexture>();
        if (road == null)
        {
            road = gobj.AddComponent<RoadMainTexture>();
        }
        return road;
    }
}
