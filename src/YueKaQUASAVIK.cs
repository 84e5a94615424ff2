/*
 * Switches a set of objects between owned and not-owned looks, and between two variants, depending
 * on which card is currently bought. Each enabled instance subscribes to the static play event, so
 * a single RefreshYueKaStatus call redraws all of them. Awake draws once at start. Any exception
 * while reading the purchase falls back to the None look.
 */
using System;
using UnityEngine;
using BrireRel;

public class YueKaQUASAVIK : MonoBehaviour
{
    [SerializeField]
    private GameObject gobjOwn;
    [SerializeField]
    private GameObject gobjNotOwn;

    [SerializeField]
    private GameObject OwnZ;
    [SerializeField]
    private GameObject OwnX;
    [SerializeField]
    private GameObject NotOwnZ;
    [SerializeField]
    private GameObject NotOwnX;
    [SerializeField]
    private GameObject GuangZ;
    [SerializeField]
    private GameObject GuangX;

    private YueKaDataManager yueKaManager
    {
        get
        {
            return JinxServiceFactory.SharedJinxServiceFactory().GetYueKaDataManager();
        }
    }

    private bool isShowingYueKaWindow = false;

    static event Action play;

    /// <summary>
    /// Returns false when no instance is subscribed. Otherwise it returns true after every
    /// subscriber has redrawn.
    /// </summary>
    public static bool RefreshYueKaStatus()
    {
        if(play == null)
        {
            return false;
        }
        play();
        return true;
    }

    private void Awake()
    {
        gobjOwn.SetActiveEx(false);
        gobjNotOwn.SetActiveEx(false);

        InnerRefreshYueKaStatus();
    }

    /// <summary>
    /// Pairing the subscription with OnDisable keeps inactive or destroyed instances out of the
    /// static event.
    /// </summary>
    void OnEnable()
    {
        play += InnerRefreshYueKaStatus;
    }

    void OnDisable()
    {
        play -= InnerRefreshYueKaStatus;
    }

    void InnerRefreshYueKaStatus()
    {

        YueKaState state = YueKaState.None;

        try
        {

            string _yiGouMai = JinxServiceFactory.SharedJinxServiceFactory().GetYueKaDataManager().GetCurYiGouMaiYueKaIdWhitoutTimesTiaoJian();
            if (!string.IsNullOrEmpty(_yiGouMai))
            {

                string miyao = JinxServiceFactory.SharedJinxServiceFactory().GetYueKaDataManager().GetCurYiGouMaiYueKaIdMiYao();
                // This uses the same 753 check as the detail panel. The first two "_" segments
                // plus the config key are passed through BoJiBan to rebuild the stored config id.
                string[] arr = _yiGouMai.LianHuaQingWenstr().Replace(miyao, "").Split("_");
                if (IntTool.Parse(arr[arr.Length - 1]) == 753)
                {

                    string configMiYao = JinxServiceFactory.SharedJinxServiceFactory().GetYueKaDataManager().GetConfigMiYao();
                    // For an unknown id the lookup returns null, and reading .State then throws.
                    // The catch below turns that into None.
                    state = JinxServiceFactory.SharedJinxServiceFactory().GetYueKaDataManager().GetYueKaConfig((arr[0] + "_" + arr[1] + configMiYao).BoJiBan()).State;

                }

            }

        }
        catch (Exception)
        {
            state = YueKaState.None;
        }

        gobjOwn.SetActiveEx(state != YueKaState.None);
        gobjNotOwn.SetActiveEx(state == YueKaState.None);
        // The Z objects show for None or JiKa, and the X objects show only for YueKa.
        OwnZ.SetActiveEx(state == YueKaState.None || state == YueKaState.JiKa);
        OwnX.SetActiveEx(state == YueKaState.YueKa);
        NotOwnZ.SetActiveEx(state == YueKaState.None || state == YueKaState.JiKa);
        NotOwnX.SetActiveEx(state == YueKaState.YueKa);
        GuangZ.SetActiveEx(state == YueKaState.None || state == YueKaState.JiKa);
        GuangX.SetActiveEx(state == YueKaState.YueKa);
    }
}
