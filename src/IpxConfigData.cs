/*
 * Static screen-adaptation helpers built around a 640 by 1136 design size. They compare the live
 * Screen width and height with that size to choose an adaptation type and to compute padding
 * offsets. User-tuned offsets are kept in PlayerPrefs or UIRoot. Every property recomputes on each
 * read, so results follow resolution changes.
 */
using UnityEngine;


public static class IpxConfigData
{
    public static float GaoDuLiuKongJuli
    {
        get
        {
            // Device models matched by isLingDongDao get 60 units of padding; every other device
            // gets 45.
            if (isLingDongDao)
            {
                return 60;
            }
            else
            {
                return 45;
            }
        }
    }
    /// <summary>
    /// 流空距离
    /// </summary>
    public static float KuanDuLiuKongJuli = 0;
    public static float MoRenGao = 1136;
    public static float MoRenKuan = 640;

    public static bool isLingDongDao {
        get {
            // Prefix match, so any model string starting with one of these three, such as
            // "iPhone15,3", counts.
            if (SystemInfo.deviceModel.StartsWith("iPhone14") || SystemInfo.deviceModel.StartsWith("iPhone15") || SystemInfo.deviceModel.StartsWith("iPhone16")) 
                return true;
            return false;
        }
    }

    public static Vector2 GaoDuShiPei
    {
        get
        {
            // Scales the screen height to the 640 design width and halves the excess over 1136.
            // For example, 1080x2340 gives 640/1080*2340 = 1386.7, then (1386.7-1136)*0.5 = 125.3,
            // minus 45 = 80.3.
            float gaoDu = (MoRenKuan / Screen.width * Screen.height - MoRenGao) * 0.5f - GaoDuLiuKongJuli;
            return new Vector2(0, gaoDu);
        }
    }


    public static float MiniProOffSetY
    {
        get
        {
            return -80;
        }
    }

    /// <summary>
    /// true 为 pro或 max
    /// </summary>
    public static bool isDaYuIpad
    {
        get
        {
            // Width over height against 0.68: 768x1024 gives 0.75, which is true; 1080x1920 gives
            // 0.5625, which is false.
            float rate = Screen.width * 1f / Screen.height;
            float chao = 0.68f;
            return rate >= chao;
        }
    }

    public static Vector2 KuanDuShiPei
    {
        get
        {
            // Scales the screen width to the 1136 design height and halves the excess over 640.
            // For example, 1536x2048 gives 852, then (852-640)*0.5 = 106, minus KuanDuLiuKongJuli
            // (0 unless changed) = 106.
            float kuanDu = (MoRenGao / Screen.height * Screen.width - MoRenKuan) * 0.5f - KuanDuLiuKongJuli;
            return new Vector2(kuanDu, 0);
        }
    }

    public static float ScreenKuanGaoBi
    {
        get
        {
            return (float)Screen.width / (float)Screen.height;
        }
    }

    public static ShiPeiType GetShiPeiType
    {
        get
        {
            // Height over width. 1080x2340 (2.17) is Gao, 1536x2048 (1.33) is Kuan, and 1080x1920
            // (1.78) falls between the limits as MoRen.
            float pro = (float)Screen.height * 1f / (float)Screen.width;
            if (pro > 1.9f)
            {
                return ShiPeiType.Gao;
            }
            if (pro <= 1.7f)
            {
                return ShiPeiType.Kuan;
            }

            return ShiPeiType.MoRen;
        }
    }

    public static bool NeedShiPeiOffsetIsRootScale
    {
        get
        {
            float curScreenKuanGaoBi = (float)Screen.width / (float)Screen.height;
            // True when the screen is narrower for its height than 640/1136 (about 0.563). For
            // example, 1080x2340 at 0.462 returns true.
            return (MoRenKuan / MoRenGao > curScreenKuanGaoBi);
        }
    }

    public static bool IsShiPeiGao => GetShiPeiType == ShiPeiType.Gao;

    #region 偏移量设置读取

    private const string K_SP_GDO = "K_SP_GDO";

    public static float GetShiPeiGaoDuOffset()
    {
        string key = K_SP_GDO;
        // Returns 0 until SetShiPeiGaoDuOffset has stored a value.
        if (!PlayerPrefs.HasKey(key))
        {
            return 0;
        }
        return PlayerPrefs.GetFloat(key);
    }

    public static void SetShiPeiGaoDuOffset(float offset)
    {
        string key = K_SP_GDO;
        PlayerPrefs.SetFloat(key, offset);
    }

    private const string K_SP_KDO = "K_SP_KDO";
    public static float GetShiPeiKuanDuOffset()
    {
        string key = K_SP_KDO;
        if (!PlayerPrefs.HasKey(key))
        {
            return 0;
        }
        return PlayerPrefs.GetFloat(key);
    }

    public static void SetShiPeiKuanDuOffset(float offset)
    {
        string key = K_SP_KDO;
        PlayerPrefs.SetFloat(key, offset);
    }

    private const string K_SP_SDO = "K_SP_SDO";
    public static float GetShiPeiUIRootScaleOffset()
    {
        // The UI root scale offset is kept by UIRoot, not under a PlayerPrefs key here.
        return UIRoot.GetShiPeiUIRootScaleOffset();
    }

    public static void SetShiPeiUIRootScaleOffset(float offset)
    {
        UIRoot.SetShiPeiUIRootScaleOffset(offset);
    }
    #endregion
}
