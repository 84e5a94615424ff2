/*
 * Shows one of six trail effects under this object, chosen by the default ZuoLuo: its PinJie
 * grade, or 5 when its DaoGuang id is YR. OnEnable caches the first six children in the order
 * white, green, blue, purple, gold, YR and activates the one matching quality. StopTuoWeiPartical
 * and RestartTuoWeiPartical pause or play the particles of that trail, and Start subscribes this
 * object to the stop and restart trail notifications.
 */
using UnityEngine;

public class tuowei : MonoBehaviour {
    private Transform white;     //白色托尾
    private Transform green;
    private Transform blue;
    private Transform purple;
    private Transform gold;
    private Transform YR;        //YR兔子拖尾

    void Start () {
        NotificationCenter.DefaultCenter.AddObserver(this, JinXNotificationConstant.JINX_TUOWEI_STOP_TUOWEIPARTICAL);
        NotificationCenter.DefaultCenter.AddObserver(this, JinXNotificationConstant.JINX_TUOWEI_RESTART_TUOWEIPARTICAL);
    }
    /// <summary>
    /// Read from the data service on every access, so each comparison in ChooseTuoWei and each stop
    /// or restart call queries the current default ZuoLuo again.
    /// </summary>
    public int quality
    {
        get
        {
            ZuoLuoData defaultzuoluo = JinxServiceFactory.SharedJinxServiceFactory().GetZuoLuoDataService().GetDefaultZuoLuo();
            if (defaultzuoluo.DaoGuangConfig.DaoGuangId == "YR")
            {
                return 5;
            }
            else
            {
                return (int)defaultzuoluo.PinJie;
            }
        }
    }

    public void ChooseTuoWei()
    {
        // A child is active only when its index equals quality, so at most one trail shows and any
        // grade outside 0 to 5 hides all six.
        white.gameObject.SetActive(quality == 0);
        green.gameObject.SetActive(quality == 1);
        blue.gameObject.SetActive(quality == 2);
        purple.gameObject.SetActive(quality == 3);
        gold.gameObject.SetActive(quality == 4);
        YR.gameObject.SetActive(quality == 5);
    }
    /// <summary>
    /// 这里传入的是传入托尾样式
    /// </summary>
    /// <param name="_quality">假设对应-1，没有任何托尾，小于0则全影藏</param>
    public void ChooseTuoWei(int _quality)
    {
        white.gameObject.SetActive(_quality == 0);
        green.gameObject.SetActive(_quality == 1);
        blue.gameObject.SetActive(_quality == 2);
        purple.gameObject.SetActive(_quality == 3);
        gold.gameObject.SetActive(_quality == 4);
        YR.gameObject.SetActive(_quality == 5);
    }
    private void OnEnable()
    {
        transform.gameObject.SetActive(true);
        // Needs at least six children in this fixed order, since index i is taken as trail style
        // i.
        white = transform.GetChild(0);
        green = transform.GetChild(1);
        blue = transform.GetChild(2);
        purple = transform.GetChild(3);
        gold = transform.GetChild(4);
        YR = transform.GetChild(5);        
        ChooseTuoWei();
    }

    ParticleSystem[] GetTuoWeiPartical()
    {
        ParticleSystem[] ps = null;
        // Returns null for a quality outside 0 to 5.
        switch (quality)
        {
            case 0:
                // GetComponentsInChildren includes the first child itself and skips inactive
                // objects, so only particles under the trail's first child that are currently
                // active are collected.
                ps = white.GetChild(0).gameObject.GetComponentsInChildren<ParticleSystem>();
                break;
            case 1:
                ps = green.GetChild(0).gameObject.GetComponentsInChildren<ParticleSystem>();
                break;
            case 2:
                ps = blue.GetChild(0).gameObject.GetComponentsInChildren<ParticleSystem>();
                break;
            case 3:
                ps = purple.GetChild(0).gameObject.GetComponentsInChildren<ParticleSystem>();
                break;
            case 4:
                ps = gold.GetChild(0).gameObject.GetComponentsInChildren<ParticleSystem>();
                break;
            case 5:
                ps = YR.GetChild(0).gameObject.GetComponentsInChildren<ParticleSystem>();
                break;
        }
        return ps;
    }
    public void StopTuoWeiPartical()
    {
        foreach (ParticleSystem p in GetTuoWeiPartical())
        {
            // Pause freezes the particles in place, and RestartTuoWeiPartical's Play resumes them
            // from that state.
            p.Pause();
        }
        
    }
    public void RestartTuoWeiPartical()
    {
        foreach (ParticleSystem p in GetTuoWeiPartical())
        {
            p.Play();
        }

    }
}
