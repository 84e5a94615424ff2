/*
 * Drives the kill-score popup: ShowGetScroe stores the score and perfect flag, shows the view and
 * registers the fly-animation end callback, and the bound FenShu string pushes formatted text to
 * the view on refresh. The finish callback gets this GameObject, the score and the flag, fired
 * either by the animation event or by Update once the clip started in PlayFenShuLeave stops
 * playing.
 */
using System;
using BrireRel;
using UnityEngine;
using Core.Kernel.Cipher;

[RequireComponent(typeof(KillMonsterScoreView))]
public class KillMonsterScoreViewModel : BrireRel.ViewModeBase<KillMonsterScoreView>
{
    BindableProperty<string> FenShu = new BindableProperty<string>(false);
    private Action<GameObject, int, bool> callFinishedFunc;

    
    private bool isStartPlayAnimation = false;

    private string _md5_CurGetScroe = "";
    private int _CurGetScroe;
    private int _CurGetScroeKey;
    /// <summary>
    /// Each write stores the score XORed with a fresh random key plus a hash of the masked value;
    /// each read rehashes, throws if the stored hash no longer matches, and otherwise XORs the key
    /// back out. Example: 5 with key 3 stores 6, and 6 ^ 3 reads back 5.
    /// </summary>
    private int CurGetScroe
    {
        set
        {
            _CurGetScroeKey = UnityEngine.Random.Range(0, 65535);
            _CurGetScroe = value ^ _CurGetScroeKey;
            _md5_CurGetScroe = MD5Ex.encrypt(_CurGetScroe);
        }
        get
        {
            if (!_md5_CurGetScroe.Equals(MD5Ex.encrypt(_CurGetScroe)))
            {
                throw new System.Exception("== memory is changed,内存被修改了 ==");
            }

            return _CurGetScroe ^ _CurGetScroeKey;
        }
    }
    private bool _isPefect;



    public override void AutoRefreshData()
    {
        FenShu.Value = IntTool.ToStringEX(CurGetScroe);
    }


    protected override void OnInite()
    {

        CurGetScroe = 0;
        FenShu.AddEvent(mUIView.SetGetScore);
    }

    public void ShowGetScroe(int scroe, bool isPefect)
    {
        CurGetScroe = scroe;
        _isPefect = isPefect;
        
        ShowView();
        mUIView.SetLastFramAnimaitonEvent(exceFinishedFunc);
    }

    
    public void SetAnimiationCallBack(Action<GameObject, int,bool> func)
    {
        callFinishedFunc = func;
    }

    public void SetMoveCallBack(Action Back)
    {
        mUIView.SetLastFramAnimaitonFenShuMoveEvent(Back);
    }

    protected override void OnRest()
    {
        
    }

    void exceFinishedFunc()
    {
        if (callFinishedFunc != null)
        {
            isStartPlayAnimation = false;
            callFinishedFunc(gameObject, CurGetScroe, _isPefect);
        }
    }

    public void PlayFenShuLeave()
    {
        mUIView.PlayFenShuFly();
        isStartPlayAnimation = true;
    }

    void Update()
    {
        if (isStartPlayAnimation && !mUIView.GetCurFenshuAnimation().isPlaying)
        {
            exceFinishedFunc();
        }
    }

    void OnDestroy()
    {
        isStartPlayAnimation = false;
    }
}
