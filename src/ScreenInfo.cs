/*
 * Works out the Android screen's pixel density by calling into Java through AndroidJavaObject and
 * caching each result in static fields. The real pixel size comes from Display.getRealSize written
 * into an android.graphics.Point, and the dpi values come from the xdpi and ydpi fields of
 * DisplayMetrics. The diagonal in inches is sqrt((w/xdpi)^2 + (h/ydpi)^2), and ppi is the diagonal
 * in pixels divided by that. Each cache starts at -1 or null and is filled on first read, so a
 * Java call that fails leaves its cache at that value and the next read tries again. The dp
 * conversions read DisplayMetrics.density on every call.
 */
using UnityEngine;

public static class ScreenInfo
{
    /// <summary>
    /// -1 means not read yet; any negative value makes the getter fetch again.
    /// </summary>
    private static float m_y_dpi = -1;

    private static float y_dpi{
        get{

            if (m_y_dpi < 0){
                try
                {
                    // If Metrics is null or the call throws, the catch leaves -1 so the next read
                    // retries; the log line below runs on every read, not only on a fetch.
                    m_y_dpi = Metrics.Get<float>("ydpi");

                }catch (System.Exception e){

                    LogError("y_dpi",e);

                }
            }

            DebugLog("y_dpi===" + m_y_dpi);

            return m_y_dpi;
        }
    }

    private static float m_x_dpi = -1;

    private static float x_dpi
    {
        get
        {
            if (m_x_dpi < 0)
            {
                try
                {
                    // Same lazy pattern as y_dpi, reading the xdpi field instead.
                    m_x_dpi = Metrics.Get<float>("xdpi");

                }
                catch (System.Exception e)
                {

                    LogError("x_dpi",e);

                }
            }

            DebugLog("x_dpi===" + m_x_dpi);

            return m_x_dpi;
        }
    }

    private static int m_widthPixels = -1;

    private static int widthPixels
    {
        get
        {
            if (m_widthPixels < 0)
            {
                try
                {

                    // Reads Point.x after getRealSize has filled it, which is the full display
                    // width without system decorations subtracted.
                    m_widthPixels = JavaPoint.Get<int>("x");

                }
                catch (System.Exception e)
                {

                    LogError("widthPixels",e);
                }

                DebugLog("widthPixels===" + m_widthPixels);
            }

            return m_widthPixels;
        }   
    }

    private static int m_heightPixels = -1;

    private static int heightPixels
    {
        get
        {
            if (m_heightPixels < 0)
            {
                try
                {
                    // Reads Point.y; like the width, it stays -1 if JavaPoint could not be created
                    // or read.
                    m_heightPixels = JavaPoint.Get<int>("y");

                }
                catch (System.Exception e)
                {

                    LogError("heightPixels",e);
                }

                DebugLog("heightPixels===" + m_heightPixels);

            }

            return m_heightPixels;
        }
    }

    //实际物理像素大小
    private static ScreenSize ScreenRealSize
    {
        get{
            // Built once from the pixel getters; if they still return -1 at that moment, those -1
            // values stay cached here from then on.
            if (mScreenSize == null)
            {
                DebugLog("initScreenSize===x: "+ widthPixels + "; y: "+ heightPixels);

                mScreenSize = new ScreenSize(widthPixels, heightPixels);
            }

            return mScreenSize;
        }
    }

    //寸
    private static float mScreenInch = -1;

    private static float ScreenInch
    {
        get
        {
            if (mScreenInch < 0)
            {
                // Dividing the int size by the float dpi gives inches. For example, 1080x2340
                // pixels at 400 dpi on both axes gives 2.7 and 5.85, so the diagonal is sqrt(7.29
                // + 34.2225), about 6.44.
                double w2 = System.Math.Pow(ScreenRealSize.Width / x_dpi, 2);
                DebugLog("(1)w2==="+ w2);
                double h2 = System.Math.Pow(ScreenRealSize.Height / y_dpi, 2);
                DebugLog("(1)h2==="+ h2);
                try{

                    mScreenInch = (float)System.Math.Sqrt(w2 + h2);

                }
                catch(System.OverflowException e){
                    LogError("mScreenInch",e);

                }
            
                DebugLog("initScreenInch===" + mScreenInch);

            }

            return mScreenInch;
        }
    }

    /// <summary>
    /// While this is false, both log helpers return at once, so every caught error in this class
    /// passes silently.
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

    private static void LogError(string msg, System.Exception ex){
        if (!IsOpenDebug)
        {
            return;
        }

        Debug.LogError("===ScreenInfo===Error===" + msg + " : " + ex.Message);

    }


    /// <summary>
    /// 屏幕像素密度，pixel per inch
    /// </summary>
    private static float m_ppi = -1;

    public static float ppi
    {
        get{

            if (m_ppi < 0){
                // Diagonal in pixels over diagonal in inches: in the example, sqrt(1080² + 2340²)
                // is about 2577.2, and 2577.2 / 6.443 is about 400 ppi.
                m_ppi = (float)System.Math.Sqrt(System.Math.Pow(ScreenRealSize.Width, 2) + System.Math.Pow(ScreenRealSize.Height, 2)) / ScreenInch;

            }

            return m_ppi;
        }
    }


    /// <summary>
    /// Metrics 显示组件
    /// </summary>
    private static AndroidJavaObject mMetrics;

    private static AndroidJavaObject Metrics
    {
        get{


            if (mMetrics == null)
            {

                try
                {
                    // Reaches getResources().getDisplayMetrics() through
                    // UnityPlayer.currentActivity; on failure mMetrics stays null and the next
                    // read retries.
                    AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");

                    AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");

                    mMetrics = jo.Call<AndroidJavaObject>("getResources").Call<AndroidJavaObject>("getDisplayMetrics");
                }
                catch (System.Exception e)
                { 
                    LogError("initMetrics===Error",e);
                }


            }

            return mMetrics;
        }
    }






    private static ScreenSize mScreenSize;

    ///java.Point

    private static AndroidJavaObject mJavaPoint;
    private static AndroidJavaObject JavaPoint{
        get{


            if (mJavaPoint == null)
            {
                try
                {

                    AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");

                    AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");

                    // getRealSize fills the passed Point in place, so the Point object itself is
                    // cached and its x and y fields are read later.
                    mJavaPoint = new AndroidJavaObject("android.graphics.Point");

                    jo.Call<AndroidJavaObject>("getWindowManager").Call<AndroidJavaObject>("getDefaultDisplay").Call("getRealSize", mJavaPoint);

                }
                catch (System.Exception e)
                { 
                    LogError("initJavaPoint===Error",e);

                }
            }


            return mJavaPoint;
        }  
    }

    /// <summary>
    /// 像素转变为dp
    /// </summary>
    /// <returns>The to dp.</returns>
    /// <param name="pixel">Pixel.</param>
    public static float convertPixelToDp(int pixel) {
        // density is read on every call, and the int cast truncates: 1000 pixels at density 2.625
        // is 380.95, returned as 380. A null Metrics throws here, because no catch surrounds the
        // call.
        return  (int)(pixel / Metrics.Get<float>("density"));
    }

    /// <summary>
    /// dp转变为像素
    /// </summary>
    /// <returns>The dp to pixel.</returns>
    /// <param name="dp">Dp.</param>
    public static float convertDpToPixel(int dp){
        // Truncates the same way: 10 dp at density 2.625 is 26.25, returned as 26.
        return (int)(dp * Metrics.Get<float>("density"));
    }
}

/// <summary>
/// A fixed pair of pixel dimensions; the setters are private, so only the constructor assigns them.
/// </summary>
public class ScreenSize{
    public ScreenSize(int Width, int Height){
        this.Width = Width;
        this.Height = Height;
    }

    public int Width { get; private set; }
    public int Height { get; private set; }
}
