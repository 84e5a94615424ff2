/*
 * Chooses one of five fever-mode palettes and road background textures from how many times fever
 * mode has been entered. The choice is published through static members, so any code can read the
 * current screen color, fog color and texture. Call4Init resets the shared index to 0, and
 * JinxFerverCameraShow recomputes it and refreshes both static colors.
 */
using UnityEngine;
using BrireRel;

//疯狂暴走时 屏幕后处理效果类
public class PostEffectFever : ViewBase
{
    bool NeedShowLvJING { get { return GameGate.sharedInstance._OpenLvjing(); } }

    //疯狂模式下更改屏幕底色
    public static Color FeverColor;
    /// <summary>
    /// Indexed by m_recordFever, so this array, setFeverBgFogColor and FeverFudaoBgNames must keep
    /// the same five entries in matching order.
    /// </summary>
    private Color[] SetFeverColor = new Color[] { new Color(222 / 255f, 222 / 255f, 222 / 255f), new Color(1, 204 / 255f, 0), new Color(50 / 255f, 120 / 255f, 200 / 255f), new Color(1, 73 / 255f, 116 / 255f), new Color(1, 0, 0) };
    /// <summary>
    /// Static, so every instance shares one index; it stays in 0..4 because it is only ever set to
    /// 0 or to a count modulo 5.
    /// </summary>
    static int m_recordFever = 0;


    #region 屏幕底板 疯狂模式时的底色
    //漫画书底色+雾气颜色
    public static Color FeverBgFogColor;
    private Color[] setFeverBgFogColor = new Color[] { Color.white, new Color(1, 234 / 255f, 136 / 255f), new Color(56 / 255f, 85 / 255f, 118 / 255f), new Color(71 / 255f, 237 / 255f, 1), new Color(215 / 255f, 0 / 255f, 0 / 255f) };
    //漫画书底色
    public static string curBgName
    {
        get
        {
            // Reads the shared index, so before any fever entry this is "fever_zd0".
            return FeverFudaoBgNames[m_recordFever];
        }
    }
    static string fmtTexture_skybox = "Texture/SceneBg/{0}";
    private static string[] FeverFudaoBgNames = new string[] { "fever_zd0", "fever_zd1", "fever_zd2", "fever_zd3", "fever_zd4" };
    private static Texture _curFeverFudaoTexture;
    /// <summary>
    /// 得到当前的疯狂模式下的路的贴图
    /// </summary>
    /// <param name="onComplete"></param>
    public static void GetCurFeverFudaoTexture(System.Action<Texture> onComplete)
    {
        // For example, index 2 gives the path "Texture/SceneBg/fever_zd2".
        string path = string.Format(fmtTexture_skybox, curBgName);
        ResourceManager.LoadTexture(path, (texture) =>
        {
            // Each load overwrites the cached texture, so the field holds whichever load finished
            // last.
            _curFeverFudaoTexture = texture;
            if (onComplete != null)
            {
                onComplete(_curFeverFudaoTexture);
            }
        });
    }
    /// <summary>
    /// 给指定material赋值当前疯狂模式下的路的贴图
    /// </summary>
    /// <param name="met"></param>
    public static void ChangeMaterialToCurFeverFudaoTexture(UnityEngine.Material met)
    {
        // The material is not changed before the load callback runs.
        GetCurFeverFudaoTexture((tex) =>
        {
            ExRender.SetMainTextcure(met, tex);
        });
    }
    #endregion

    public override void Call4Init()
    {
        base.Call4Init();
        NotificationCenter.DefaultCenter.AddObserver(this, JinXNotificationConstant.JINX_FEVER_CAMERA_SHOW);
        m_recordFever = 0;
    }

    void JinxFerverCameraShow()
    {
        // For example, 7 fever entries give 7 % 5 = 2, which selects entry 2 of both color arrays
        // and "fever_zd2".
        m_recordFever = Player.sharedPlayer().feverModeManager.GetJinRuFeverTimes() % 5;
        SetComicBook(m_recordFever);
    }

    void SetComicBook(int _m_recordFever)
    {
        FeverColor = SetFeverColor[_m_recordFever];
        FeverBgFogColor = setFeverBgFogColor[_m_recordFever];
    }
}
