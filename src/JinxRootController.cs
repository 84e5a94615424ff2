/*
 * Exposes this object and the CamraCull found on CameraClip1 through static getters. It hides Root
 * by moving it 6000 units along x, or shows it back at the origin, and toggles CameraClip1 to
 * match. Start registers for the hide and show notifications.
 */
using BrireRel;
using UnityEngine;


public class JinxRootController : MonoBehaviour {

    private static CamraCull camclip;
    private static CamraCull parCamera;
    
    private static GameObject self;
    [SerializeField]
    private GameObject Root;
    [SerializeField]
    private GameObject CameraClip1;

    public static GameObject GetSelf()
    {
        return self;
    }
	// Use this for initialization
	void Awake () {
        // camclip stays null when CameraClip1 is unassigned; the static fields keep whichever
        // instance woke last.
        if( CameraClip1 != null )
        {
            camclip	  = CameraClip1.GetComponent<CamraCull>();
        }
       

        self = gameObject;
	}
    void Start()
    {
        NotificationCenter.DefaultCenter.AddObserver(this, JinXNotificationConstant.HIDE_UIROOT_1);
        NotificationCenter.DefaultCenter.AddObserver(this, JinXNotificationConstant.SHOW_UIROOT_1);

    }
    void HideRoot1()
    {
        Root.transform.localPosition = new Vector3(6000, 0, 0);
        if (CameraClip1 != null)
        {
            CameraClip1.SetActive(false);
        }
        // Stopping Delay here keeps a pending run from moving Root back to the origin after the
        // hide.
        StopCoroutine("Delay");
    }


    void ShowRoot1()
    {
        Root.transform.localPosition = new Vector3(0, 0, 0);
        if (CameraClip1 != null)
        {
            CameraClip1.SetActive(true);
        }
        // Stopping Delay before restarting it by name leaves at most one run pending.
        StopCoroutine( "Delay" );
        StartCoroutine( "Delay" );
    }

    System.Collections.IEnumerator Delay()
    {
        // After a one-frame wait, both position writes happen in the same step, leaving Root at
        // the origin.
        yield return null;
        Root.transform.localPosition = new Vector3( 0, 0, -10 );
        Root.transform.localPosition = new Vector3( 0, 0, 0 );
        
    }



    public static CamraCull Get3DCamclip()
    {
        return camclip;
    }
    public static CamraCull GetParticalCamclip()
    {
        return parCamera;
    }
}
