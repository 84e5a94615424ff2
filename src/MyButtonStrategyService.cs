/*
 * Lazily creates one service object that survives scene loads, answers guide checks with fixed
 * results, and turns a click position into a click-effect notification. The notification is posted
 * through NotificationCenter for whatever listener shows the effect.
 */
using System.Collections;
using UnityEngine;

public class MyButtonStrategyService : MonoBehaviour, IMyButtonStrategyService
{
    private static MyButtonStrategyService _sharedInstance;

    public static IMyButtonStrategyService SharedButtonStrategyService
    {
        get
        {
            // Unity's overloaded null check also treats a destroyed component as null, so a new
            // host object is built in that case; DontDestroyOnLoad keeps it across scene loads.
            if (_sharedInstance == null)
            {
                GameObject gameObject = new GameObject("MyButtonStrategyService");
                DontDestroyOnLoad(gameObject);
                _sharedInstance = gameObject.AddComponent<MyButtonStrategyService>();
            }

            return _sharedInstance;
        }
    }



    public void PostGotoNextGuidStep()
    {
    }

    public bool GuideSpecialCheckisFail(GameObject obj)
    {
        return true;
    }

    public bool GuideCheckIsTrue(GameObject obj)
    {
        return true;
    }

    public void ShowClicleEffect(Vector3 postion)
    {
        Hashtable parameters = new Hashtable();
        parameters[ScreenTouchEffect.POSITION_KEY] = postion;
        NotificationCenter.DefaultCenter.PostNotification(this, JinXNotificationConstant.JINX_UI_SHOW_CLICK_EFFECT, parameters);
    }
}
