/*
 * Handles the road texture and main colour the same way as RoadMainTexture, but each instance
 * works on its own material copy. Init reads the renderer's material property, which Unity clones
 * per renderer, and sets m_isNewMat so that OnDestroy destroys that copy. GetRoadTexture here is a
 * static field separate from RoadMainTexture's, so each class needs its own provider assigned.
 */
using System;
using UnityEngine;
using DG.Tweening;

/// <summary>
/// 地图，路的表现逻辑
/// </summary>
public class RoadMainTextureForInstance : MonoBehaviour
{
    public MeshRenderer m_meshRender;
    private Material m_mat;
    private bool m_isNewMat;
    public static System.Func<Texture> GetRoadTexture;
    // Use this for initialization
    void Start()
    {
        Init();
        NotificationCenter.DefaultCenter.AddObserver(this, NotificationConstant.Notify_Change_RoadTexture);
        NotificationCenter.DefaultCenter.AddObserver(this, NotificationConstant.Notify_Change_RoadShaderColor);
    }

    void OnEnable()
    {
        Init();

        // Skipped when no provider is set, keeping the material's current texture.
        if (GetRoadTexture != null)
        {
            ChangeRoadTexture(GetRoadTexture());
        }
    }

    private void OnDestroy()
    {
        if (m_isNewMat)
        {
            GameObject.Destroy(m_mat);
            m_isNewMat = false;
        }
    }

    void Init()
    {
        if (m_meshRender == null)
        {
            m_meshRender = gameObject.GetComponent<MeshRenderer>();

            if (m_meshRender == null)
            {
                m_meshRender = gameObject.GetComponentInChildren<MeshRenderer>(true);
            }
        }
        Debug.Log("gameObject.name===" + this.gameObject.gameObject.name);
        if (m_mat == null)
        {
            if (m_meshRender)
            {
                // Reading material creates a copy on first access and assigns it to the renderer,
                // so texture and colour changes stay on this object.
                m_mat = m_meshRender.material;
                // Marks the copy as owned; without this flag OnDestroy would leave the copy alive
                // after the component is gone.
                m_isNewMat = true;
            }
        }
    }

    void SetTexture(Material mat, Texture texture)
    {
        if (mat != null && mat.HasProperty("_MainTex"))
        {
            mat.SetTexture("_MainTex", texture);
        }
    }

    void ChangeRoadTexture(Texture texture)
    {
        if (m_mat != null && texture != null)
        {
            SetTexture(m_mat, texture);
        }
    }
    void NotifyChangeRoadTexture(Notification notifyData)
    {
        Texture texture = notifyData.data["road"] as Texture;
        ChangeRoadTexture(texture);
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
        // Only the object itself is checked, not its children, and a missing component is added
        // there.
        RoadMainTexture road = gobj.GetComponent<RoadMainTexture>();
        if (road == null)
        {
            road = gobj.AddComponent<RoadMainTexture>();
        }
        return road;
    }

    /// <summary>
    /// 快要疯狂暴走前 也需要变化地板的材质材质  
    /// </summary>
    /// <param name="notifyData"></param>
    void NotifyChangeRoadShaderColor(Notification notifyData)
    {
        Color changeColor = (Color)notifyData.data["color"];
        ChangeShaderMainColor(changeColor);
    }

    void ChangeShaderMainColor(Color changeColor)
    {
        if (m_mat != null && m_mat.HasProperty("_Color"))
        {
            m_mat.SetColor("_Color", changeColor);
        }
    }
}
