/*
 * Drives the play background: which skybox, wall and fever renderers are visible, the skybox
 * camera's background colour, the main camera's far clip and linear fog. Start builds two renderer
 * arrays from the serialized fields and registers for two background notifications.
 * HideAllShowSome walks the full array, so calling it before Start would fail on a null array.
 * ChangeGameBackgroud stores a new fog colour, pushes it to the skybox camera and fog, and can
 * also swap the main texture on the normal renderers.
 */
using UnityEngine;

public class GameBackGround : MonoBehaviour
{
    [SerializeField] 
    private Camera m_skyboxCamera;
    /// <summary>
    /// Far clip equals fogEnd (300), so geometry is clipped where linear fog reaches full density.
    /// </summary>
    private float cameraFarClip = 300f;
    /// <summary>
    /// Shared by the skybox camera and fog. ChangeGameBackgroud overwrites it, so later
    /// AdjustCamera or ReMainCameraFarClipPlane calls reuse the latest colour.
    /// </summary>
    public Color fogColor = new Color32(0x2e, 0x2e, 0x2e, 255);
    private float fogStart = 200f;
    private float fogEnd = 300f; //公共迷雾区间

    private Vector3 curBgColorV3;
    private MeshRenderer[] m_renderAllls;
    private MeshRenderer[] m_renderNomals;

    private Color m_skyCameraBgColor = new Color(0, 0, 0, 0);

    [SerializeField]
    private MeshRenderer m_renderNomalSkyBox;

    [SerializeField]
    private MeshRenderer m_renderNomalSkyBox1;

    [SerializeField]
    private MeshRenderer m_renderNomalSkyBox2;

    [SerializeField]
    private MeshRenderer m_renderNomalWall1;

    [SerializeField]
    private MeshRenderer m_renderNomalWall2;

    [SerializeField]
    private MeshRenderer m_renderFeversStart;

    [SerializeField]
    private MeshRenderer m_renderFeversIn;

    [SerializeField]
    private MeshRenderer m_renderFeversEnd;

    private void Start()
    {
        // The five normal renderers: kept visible together by ChangeBigSkyRenderActive(true) and
        // re-textured by ChangeGameBackgroud.
        m_renderNomals = new MeshRenderer[]
        {
            m_renderNomalSkyBox, m_renderNomalSkyBox1, m_renderNomalSkyBox2,
            m_renderNomalWall1, m_renderNomalWall2
        };

        // Every renderer that HideAllShowSome may toggle: the normal set plus the three fever
        // stages.
        m_renderAllls = new MeshRenderer[]
        {
            m_renderNomalSkyBox, m_renderNomalSkyBox, m_renderNomalSkyBox1, m_renderNomalSkyBox2,
            m_renderNomalWall1, m_renderNomalWall2,
            m_renderFeversStart, m_renderFeversIn, m_renderFeversEnd
        };
        NotificationCenter.DefaultCenter.AddObserver(this, JinXNotificationConstant.Notify_Change_BgColorTexture);
        NotificationCenter.DefaultCenter.AddObserver(this, JinXNotificationConstant.Notify_Change_BgOnlyColor);
    }

    public void ChangeFeverStartActive(bool isAcitve = true)
    {
        if (m_renderFeversStart != null)
        {
            m_renderFeversStart.gameObject.SetActive(isAcitve);
        }
    }

    public void HideWall1()
    {
        if (m_renderNomalWall1 != null)
        {
            m_renderNomalWall1.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Captures the current camera colour before replacing it; m_skyboxCamera must be assigned.
    /// </summary>
    public void SetBackGroundColorToFever()
    {
        m_skyCameraBgColor = m_skyboxCamera.backgroundColor;
        m_skyboxCamera.backgroundColor = PostEffectFever.FeverBgFogColor;
    }

    public void SetBaclGroundColorToGround()
    {
        m_skyboxCamera.backgroundColor = fogColor;
    }

    public void TweenBackGroundColor(float time)
    {
        SetBaclGroundColorToGround();
    }

    public void ChangeBigSkyRenderActive(bool isShowNomal = true)
    {
        if (isShowNomal)
        {
            HideAllShowSome(m_renderNomals);
        }
        else
        {
            // Passed as a single params element, so only the fever-in renderer stays active and
            // every other entry in m_renderAllls is hidden.
            HideAllShowSome(m_renderFeversIn);
        }
    }

    private bool IsIn(MeshRenderer[] orgs, MeshRenderer cur)
    {
        // A null or empty list counts as "not included", so HideAllShowSome() with no arguments
        // hides every assigned renderer.
        if (orgs == null || orgs.Length == 0 || cur == null)
            return false;

        for (int i = 0, max = orgs.Length; i < max; i++)
        {
            if (cur == orgs[i])
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// 除了几个 其他全部隐藏
    /// </summary>
    /// <param name="excepts"></param>
    public void HideAllShowSome(params MeshRenderer[] excepts)
    {
        for (int i = 0, max = m_renderAllls.Length; i < max; i++)
        {
            MeshRenderer cur = m_renderAllls[i];

            // Unassigned slots are skipped. For example, ShowFerverEnd activates m_renderFeversEnd
            // and deactivates every other assigned renderer.
            if (cur != null)
            {
                if (IsIn(excepts, cur))
                {
                    cur.gameObject.SetActive(true);
                }
                else
                {
                    cur.gameObject.SetActive(false);
                }
            }
        }
    }

    public void ShowFerverStart()
    {
        HideAllShowSome(m_renderFeversStart);
    }

    public void ShowFerverEnd()
    {
        HideAllShowSome(m_renderFeversEnd);
    }

    /// <summary>
    /// 设置背景的属性
    /// </summary>
    public void AdjustCamera()
    {
        //相机摄影距离配置
        ReMainCameraFarClipPlane();
        //将雾效的参数通过渲染指令设置 
        MgrRenderSettings.instance.SetFogLinear(fogColor, fogStart, fogEnd);
    }

    /// <summary>
    /// 重置摄像机背景剪裁平面
    /// </summary>
    public void ReMainCameraFarClipPlane()
    {
        // Camera.main finds the camera tagged MainCamera; if none exists it is null and this line
        // throws.
        Camera.main.farClipPlane = cameraFarClip;
        //背景模式下额外用了一个相机
        m_skyboxCamera.backgroundColor = fogColor;
    }
    
    private void SetTexture(Material mat, Texture texture)
    {
        // Materials whose shader lacks _MainTex are left untouched.
        if (mat != null && mat.HasProperty("_MainTex"))
        {
            mat.SetTexture("_MainTex", texture);
        }
    }

    /// <summary>
    /// 修改游戏地面颜色以及雾的颜色
    /// </summary>
    public void ChangeGameBackgroud(Color col, Texture skybox = null)
    {
        fogColor = col;

        m_skyboxCamera.backgroundColor = fogColor;
        // Unlike AdjustCamera, only the colour is passed here, not the start and end distances.
        MgrRenderSettings.instance.SetFog(fogColor);

        // Textures change only when a skybox is supplied, so the only-colour notification, which
        // passes null, leaves them as they are.
        if (m_renderNomals != null && m_renderNomals.Length != 0 && skybox != null)
        {
            for (int i = 0, max = m_renderNomals.Length; i < max; i++)
            {
                MeshRenderer render = m_renderNomals[i];
                if (render != null)
                {
                    // Renderer.material returns a per-renderer material instance, so the texture
                    // change does not touch the shared asset.
                    SetTexture(render.material, skybox);
                }
            }
        }
    }

    /// <summary>
    /// 通知的修改背景色
    /// </summary>
    /// <param name="notifyData"></param>
    private void NotifyChangeBgColorTexture(Notification notifyData)
    {
        Color col = (Color)notifyData.data["color"];
        // "as Texture" yields null for a missing or non-texture entry, which skips the texture
        // swap, while the Color unboxing above throws if "color" is absent.
        Texture curSky = notifyData.data["skybox"] as Texture;
        ChangeGameBackgroud(col, curSky);
    }
    private void NotifyChangeBgOnlyColor(Notification notifyData)
    {
        Color col = (Color)notifyData.data["color"];
        ChangeGameBackgroud(col, null);
    }
}
