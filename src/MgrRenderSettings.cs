using UnityEngine;

/************************************************************************
 * 功能： 引擎全局渲染系统相关类
 * 可设置雾效、天空球、太阳、全局光照等其他方面
 * *********************************************************************/

public class MgrRenderSettings
{
    static MgrRenderSettings _instance = null;
    public static MgrRenderSettings instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new MgrRenderSettings();
            }
            return _instance;
        }
    }
    protected MgrRenderSettings() 
    {
    }

    public void SetFog(bool isFog)
    {
         RenderSettings.fog = isFog;
    }
    public void SetFog(Color fogColor)
    {
        RenderSettings.fogColor = fogColor;
    }
    public void SetFog(FogMode fogMode)
    {
        RenderSettings.fogMode = fogMode;
    }
    public void SetFog(float density)
    {
        RenderSettings.fogDensity = density;
    }
    public void SetFog(float disStart, float disEnd)
    {
         RenderSettings.fogStartDistance = disStart;
         RenderSettings.fogEndDistance = disEnd;
    }

    public float fogEndDistance
    {
        get
        {
            return RenderSettings.fogEndDistance;
        }

        set
        {
            RenderSettings.fogEndDistance = value;
        }
    }

    /// <summary>
    /// 设置全部
    /// </summary>
    /// <param name="fogColor"></param>
    /// <param name="density"></param>
    /// <param name="fogMode"></param>
    /// <param name="disStart"></param>
    /// <param name="disEnd"></param>
    public void SetFog(Color fogColor, float density, float disStart, float disEnd, FogMode fogMode)
    {
        SetFog(fogColor);
        SetFog(fogMode);
        SetFog(density);
        SetFog(disStart, disEnd);
    }
    /// <summary>
    /// 设置全部 包含是否显示
    /// </summary>
    /// <param name="isFog">是否显示雾</param>
    /// <param name="fogColor"></param>
    /// <param name="density"></param>
    /// <param name="fogMode"></param>
    /// <param name="disStart"></param>
    /// <param name="disEnd"></param>
    public void SetFog(bool isFog, Color fogColor, float density, float disStart, float disEnd, FogMode fogMode)
    {
        SetFog(isFog);
        SetFog(fogColor, density, disStart, disEnd, fogMode);
    }
    /// <summary>
    /// 当开雾模式为：指数模式 ， 平方指数模式 ，可使用此重载
    /// </summary>
    /// <param name="fogColor"></param>
    /// <param name="density"></param>
    /// <param name="fogMode"></param>
    public void SetFog(Color fogColor, float density, FogMode fogMode = FogMode.Exponential)
    {
        SetFog(fogColor);
        SetFog(fogMode);
        SetFog(density);
    }
    /// <summary>
    /// 当开雾模式为：线性 ，可使用此重载
    /// </summary>
    /// <param name="fogColor"></param>
    /// <param name="disStart"></param>
    /// <param name="disEnd"></param>
    public void SetFog(Color fogColor, float disStart, float disEnd)
    {
        SetFog(fogColor);
        SetFog(FogMode.Linear);
        SetFog(disStart, disEnd);
    }
    /// <summary>
    /// 设置线性雾气
    /// </summary>
    /// <param name="isFog"></param>
    /// <param name="fogColor"></param>
    /// <param name="disStart"></param>
    /// <param name="disEnd"></param>
    public void SetFogLinear(bool isFog, Color fogColor, float disStart, float disEnd)
    {
        SetFog(isFog);
        SetFog(fogColor, disStart, disEnd);
    }
    /// <summary>
    /// 设置线性雾气
    /// </summary>
    /// <param name="fogColor"></param>
    /// <param name="disStart"></param>
    /// <param name="disEnd"></param>
    public void SetFogLinear(Color fogColor, float disStart, float disEnd)
    {
        SetFog(fogColor, disStart, disEnd);
    }
    /// <summary>
    /// 设置指数雾气
    /// </summary>
    /// <param name="isFog"></param>
    /// <param name="fogColor"></param>
    /// <param name="density"></param>
    public void SetFogExponential(bool isFog, Color fogColor, float density)
    {
        SetFog(isFog);
        SetFog(fogColor, density, FogMode.Exponential);

    }
    /// <summary>
    /// 设置指数雾气
    /// </summary>
    /// <param name="fogColor"></param>
    /// <param name="density"></param>
    public void SetFogExponential(Color fogColor, float density)
    {
        SetFog(fogColor, density, FogMode.Exponential);
    }
    /// <summary>
    /// 设置指数平方雾气
    /// </summary>
    /// <param name="isFog"></param>
    /// <param name="fogColor"></param>
    /// <param name="density"></param>
    public void SetFogExp2(bool isFog, Color fogColor, float density)
    {
        SetFog(isFog);
        SetFog(fogColor, density, FogMode.ExponentialSquared);
    }
    /// <summary>
    /// 设置指数平方雾气
    /// </summary>
    /// <param name="fogColor"></param>
    /// <param name="density"></param>
    public void SetFogExp2(Color fogColor, float density)
    {
        SetFog(fogColor, density, FogMode.ExponentialSquared);
    }
}
