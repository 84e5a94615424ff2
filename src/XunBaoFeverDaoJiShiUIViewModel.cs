/*
 * Fever countdown model that keeps its total duration masked and hash-checked, and reports
 * remaining over total as slider progress on each refresh.
 */
using System;
using Core.Kernel.Cipher;
using UnityEngine;

[RequireComponent(typeof(XunBaoFeverDaoJiShiUIView))]
public class XunBaoFeverDaoJiShiUIViewModel : DaoJiShiBaseViewModel<XunBaoFeverDaoJiShiUIView>
{
    private string _md5_CurMaxHaoMiaoTimes = "";
    private long _CurCurMaxHaoMiaoTimesKey=0;
    private long _CurCurMaxHaoMiaoTimes=0;
    /// <summary>
    /// Stored XOR a random key from 0 to 65534, alongside an MD5Ex hash of the masked value; each
    /// read rechecks the hash and throws on mismatch. A value of 5000 with key 3 is stored as 5003.
    /// </summary>
    private long CurMaxHaoMiaoTimes
    {
        get
        {
            if (!_md5_CurMaxHaoMiaoTimes.Equals(MD5Ex.encrypt(_CurCurMaxHaoMiaoTimes)))
            {
                throw new Exception("== memory is changed,内存被修改了 ==");
            }
            return _CurCurMaxHaoMiaoTimes ^ _CurCurMaxHaoMiaoTimesKey;
        }
        set
        {
            _CurCurMaxHaoMiaoTimesKey = UnityEngine.Random.Range(0, 65535);
            _CurCurMaxHaoMiaoTimes = value ^ _CurCurMaxHaoMiaoTimesKey;
            _md5_CurMaxHaoMiaoTimes = MD5Ex.encrypt(_CurCurMaxHaoMiaoTimes);
        }
    }

    #region Prop Public Function

    protected override void OnInite()
    {
        base.OnInite();
        // Sets a key and a matching hash before any read.
        CurMaxHaoMiaoTimes = 0;
    }

    public override void IniteDaoJiShi(long TotalTimes, Action PDaoJishiOverFun)
    {
        base.IniteDaoJiShi(TotalTimes, PDaoJishiOverFun);
        CurMaxHaoMiaoTimes = TotalTimes;
        sw.Reset();
    }

    /// <summary>
    /// This overload only logs an error and skips base setup, so callers must pass a duration
    /// instead.
    /// </summary>
    public override void IniteDaoJiShi(DateTime endTime, Action PDaoJishiOverFun)
    {
        Debug.LogError("请勿使用这个方法，使用IniteDaoJiShi(long TotalTimes, Action PDaoJishiOverFun)重载");
    }

    public override void AutoRefreshData()
    {
        base.AutoRefreshData();
        // 3000 left of a 10000 total gives 0.3.
        mUIView.SetDaoJiShiJinDu(Convert.ToSingle(CurLeftHaoMiaoTimes / (double)CurMaxHaoMiaoTimes));
    }
    #endregion
}
