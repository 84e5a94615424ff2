/*
 * Computes the physical screen size and pixel density on Android by reading DisplayMetrics and the
 * display's real pixel size through AndroidJavaObject calls. Each value is computed lazily on
 * first access and cached in a static field, where a negative or null value means not yet known. A
 * read that fails therefore leaves the sentinel in place and is tried again on the next access.
 * Values flow from the Java objects to the dpi and pixel properties, then to ScreenRealSize and
 * ScreenInch, and finally to the public ppi. The dp conversions read density directly. Caught
 * errors are logged only when IsOpenDebug is on.
 */
using System;
using UnityEngine;
namespace BrireRel
{
    /// <summary>
    /// 屏幕信息
    /// </summary>
    public static class ScreenInfo
    {
        /// <summary>
        /// -1 marks a value not yet read, and a successful read replaces it with the platform
        /// value.
        /// </summary>
        private static float m_y_dpi = -1f;
        private static float m_x_dpi = -1f;
        private static int m_widthPixels = -1;
        private static int m_heightPixels = -1;
        private static ScreenSize mScreenSize = null;
        private static float mScreenInch = -1f;

        private static AndroidJavaObject mMetrics;
        private static AndroidJavaObject mJavaPoint;

        /// <summary>
        /// When false, DebugLog and LogError print nothing, so caught failures pass silently.
        /// </summary>
        private static bool IsOpenDebug = false;

        private static void DebugLog(string msg)
        {
            if (!IsOpenDebug)
            {
                return;
            }
            Debug.Log("===ScreenInfo===Log===" + msg);
        }

        private static void LogError(string msg, Exception ex)
        {
            if (!IsOpenDebug)
            {
                return;
            }
            Debug.LogError("===ScreenInfo===Error===" + msg + " : " + ex.Message);
        }

        private static float y_dpi
        {
            get
            {
                if (m_y_dpi < 0f)
                {
                    try
                    {
                        // If Metrics could not be obtained it is null, so this call throws and the
                        // catch keeps -1 for a retry.
                        m_y_dpi = Metrics.Get<float>("ydpi");
                    }
                    catch (Exception ex)
                    {
                        LogError("y_dpi", ex);
                    }
                }
                DebugLog("y_dpi===" + m_y_dpi);
                return m_y_dpi;
            }
        }
        private static float x_dpi
        {
            get
            {
                if (m_x_dpi < 0f)
                {
                    try
                    {
                        m_x_dpi = Metrics.Get<float>("xdpi");
                    }
                    catch (Exception ex)
                    {
                        LogError("x_dpi", ex);
                    }
                }
                DebugLog("x_dpi===" + m_x_dpi);
                return m_x_dpi;
            }
        }

        private static int widthPixels
        {
            get
            {
                if (m_widthPixels < 0)
                {
                    try
                    {
                        // x and y of the Point filled by getRealSize, the full display size in
                        // pixels.
                        m_widthPixels = JavaPoint.Get<int>("x");
                    }
                    catch (Exception ex)
                    {
                        LogError("widthPixels", ex);
                    }
                    DebugLog("widthPixels===" + m_widthPixels);
                }
                return m_widthPixels;
            }
        }

        private static int heightPixels
        {
            get
            {
                if (m_heightPixels < 0)
                {
                    try
                    {
                        m_heightPixels = JavaPoint.Get<int>("y");
                    }
                    catch (Exception ex)
                    {
                        LogError("heightPixels", ex);
                    }
                    DebugLog("heightPixels===" + m_heightPixels);
                }
                return m_heightPixels;
            }
        }
        /// <summary>
        /// 物理像素
        /// </summary>
        private static ScreenSize ScreenRealSize
        {
            get
            {
                // Built once, from the two pixel properties, on first access.
                if (mScreenSize == null)
                {
                    DebugLog("initScreenSize===x: " + widthPixels + "; y: " + heightPixels);
                    mScreenSize = new ScreenSize(widthPixels, heightPixels);
                }
                return mScreenSize;
            }
        }
        private static float ScreenInch
        {
            get
            {
                // Diagonal in inches, from each side's pixels divided by its dpi. For example,
                // 1080 by 2400 pixels at 400 dpi on both axes gives sides of 2.7 and 6.0 inches
                // and a diagonal of about 6.58.
                if (mScreenInch < 0f)
                {
                    double w2 = Math.Pow(ScreenRealSize.Width / x_dpi, 2);
                    DebugLog("(1)w2===" + w2);
                    double h2 = Math.Pow(ScreenRealSize.Height / y_dpi, 2);
                    DebugLog("(1)h2===" + h2);
                    try
                    {
                        mScreenInch = (float)Math.Sqrt(w2 + h2);
                    }
                    catch (OverflowException ex)
                    {
                        LogError("mScreenInch", ex);
                    }
                    DebugLog("initScreenInch===" + mScreenInch);
                }
                return mScreenInch;
            }
        }
        private static float m_ppi = -1f;

        public static float ppi
        {
            get
            {
                if (m_ppi < 0f)
                {
                    // Pixel diagonal divided by inch diagonal. For the same screen, sqrt(1080^2 +
                    // 2400^2), about 2631.8 pixels, over 6.58 inches gives about 400.
                    m_ppi = (float)Math.Sqrt(Math.Pow(ScreenRealSize.Width, 2) + Math.Pow(ScreenRealSize.Height, 2)) / ScreenInch;
                }
                return m_ppi;
            }
        }


        #region -------------- AndroidJavaObject ----------------
        private static AndroidJavaObject Metrics
        {
            get
            {
                if (mMetrics == null)
                {
                    try
                    {
                        // DisplayMetrics of the current Unity activity's resources, the source of
                        // xdpi, ydpi and density.
                        mMetrics = new AndroidJavaClass("com.unity3d.player.UnityPlayer").GetStatic<AndroidJavaObject>("currentActivity").Call<AndroidJavaObject>("getResources").Call<AndroidJavaObject>("getDisplayMetrics");
                    }
                    catch (Exception ex)
                    {
                        LogError("initMetrics===Error", ex);
                    }
                }
                return mMetrics;
            }
        }

        private static AndroidJavaObject JavaPoint
        {
            get
            {
                if (mJavaPoint == null)
                {
                    try
                    {
                        AndroidJavaObject srcObj = new AndroidJavaClass("com.unity3d.player.UnityPlayer").GetStatic<AndroidJavaObject>("currentActivity");
                        // The Point starts empty, and getRealSize fills its x and y in place.
                        mJavaPoint = new AndroidJavaObject("android.graphics.Point");
                        srcObj.Call<AndroidJavaObject>("getWindowManager").Call<AndroidJavaObject>("getDefaultDisplay").Call("getRealSize", mJavaPoint);
                    }
                    catch (Exception ex)
                    {
                        LogError("initJavaPoint===Error", ex);
                    }
                }
                return mJavaPoint;
            }
        }
        #endregion

        /// <summary>
        /// 把dp转换成像素
        /// </summary>
        /// <param name="dp"></param>
        /// <returns></returns>
        public static float convertDpToPixel(int dp)
        {
            // Multiplies by density and truncates toward zero: 10 dp at density 2.75 gives 27.5
            // and returns 27. Density is read on every call, and a failure to get Metrics is not
            // caught here.
            return (int)(dp * Metrics.Get<float>("density"));
        }

        /// <summary>
        /// 像素转DP
        /// </summary>
        /// <param name="pixel"></param>
        /// <returns></returns>
        public static float convertPixelToDp(int pixel)
        {
            // Divides by density and truncates: 100 pixels at density 2.75 gives about 36.4 and
            // returns 36.
            return (int)(pixel / Metrics.Get<float>("density"));
        }

    }

    /// <summary>
    /// Pixel width and height pair, fixed at construction because the setters are private.
    /// </summary>
    public class ScreenSize
    {
        public ScreenSize(int Width, int Height)
        {
            this.Width = Width;
            this.Height = Height;
        }
        public int Width
        {
            get;
            private set;
        }

        public int Height
        {
            get;
            private set;
        }
    }

}
