/*
 * Counts down a millisecond total, pushes the remaining value to a bound property on each refresh,
 * and invokes a callback and hides the view when the count reaches zero. The remaining time is
 * stored XOR-masked with a fresh random key and is checked against an MD5Ex string on every read.
 * A Stopwatch measures the real time between frames, and neither pausing nor the application
 * pausing lets that time be counted.
 */
using BrireRel;
using UnityEngine;
using System.Diagnostics;
using System;
using Core.Kernel.Cipher;
namespace BrireRel
{
	[RequireComponent(typeof(DaoJiShiBaseView))]
	public class DaoJiShiBaseViewModel : DaoJiShiBaseViewModel<DaoJiShiBaseView>
    {

    }
}


public abstract class DaoJiShiBaseViewModel<T> : ViewModeBase<T> where T : DaoJiShiBaseView
{
	BindableProperty<long> DaoJiShiText= new BindableProperty<long>();
	[SerializeField]
	bool resetJiShiQiOnApplicationPause = true;
    string _md5_CurLeftHaoMiaoTimes = "";
    /// <summary>
    /// Example: setting 1000 with key 5 stores 1005, and reading XORs it back to 1000. A read
    /// throws if the stored value has changed without going through the setter.
    /// </summary>
    public long CurLeftHaoMiaoTimes
    {
        get
        {
			if (!_md5_CurLeftHaoMiaoTimes.Equals(MD5Ex.encrypt(_CurLeftHaoMiaoTimes)))
			{
			    throw new Exception("== memory is changed,内存被修改了 ==");
			}
            
            return _CurLeftHaoMiaoTimes ^ _CurLeftHaoMiaoTimesKey;
        }

        set
        {
			_CurLeftHaoMiaoTimesKey = UnityEngine.Random.Range(0, 65535);
            _CurLeftHaoMiaoTimes = value ^ _CurLeftHaoMiaoTimesKey;
            _md5_CurLeftHaoMiaoTimes = MD5Ex.encrypt(_CurLeftHaoMiaoTimes);
        }
    }
    private long _CurLeftHaoMiaoTimesKey;
    private long _CurLeftHaoMiaoTimes;
	 

    protected bool isPause;

    private bool isStartDaoJiShi;

	protected Stopwatch sw = new Stopwatch();
	System.Action DaoJishiOverFun;

	private long CurLeiJiRefreshTimes;
	private float TimeRefreshValueHaoMiao;

	protected override void OnRest()
	{
	}

	void Update()
	{
		// Stopped first so its elapsed time is fixed for this frame. It is restarted either here
		// or in DoJianShiJian, and it stays stopped while the count is paused or not started, so
		// that time is not counted.
		sw.Stop();
		if (isStartDaoJiShi && !isPause)
		{
			CurLeiJiRefreshTimes += sw.ElapsedMilliseconds;
			if (CurLeiJiRefreshTimes >= TimeRefreshValueHaoMiao)
			{
				DoJianShiJian(CurLeiJiRefreshTimes);
				CurLeiJiRefreshTimes = 0;
			}
			else
			{
				sw.Restart();
			}
		}
	}
	/// <summary>
	/// Example: 1500 left minus 600 gives 900, a refresh and a restart. Minus 1600 goes below zero
	/// and is clamped to 0, and then the callback runs before the view hides.
	/// </summary>
	protected virtual void DoJianShiJian(long jian)
	{
        CurLeftHaoMiaoTimes -= jian;
		if (CurLeftHaoMiaoTimes <= 0)
		{
            CurLeftHaoMiaoTimes = 0;
			DaoJishiOverFun?.Invoke();
            AutoRefreshData();
			CloseDaoJiShi();
		}
		else
		{
            AutoRefreshData();
			sw.Restart();
		}
	}

    /// <summary>
    /// Reset zeroes and stops the stopwatch so time spent in the background is not subtracted.
    /// </summary>
    void OnApplicationPause(bool pause)
	{
		if (resetJiShiQiOnApplicationPause)
		{
			sw.Reset();
		}
	}

	public virtual void StartDaoJiShi()
	{
		isStartDaoJiShi = true;
		this.ShowView();
	}

	protected void OnDestroy()
	{
		CloseDaoJiShi();
		SingleTon<UIListenerData>.ShareSingleTon.RemoveAllListeningByObject(this);
	}

    public override void AutoRefreshData()
    {
        DaoJiShiText.Value = CurLeftHaoMiaoTimes;
    }

	public virtual void IniteDaoJiShi(long TotalTimes, System.Action PDaoJishiOverFun)
	{
        DaoJishiOverFun = PDaoJishiOverFun;
        CurLeftHaoMiaoTimes = TotalTimes;
        AutoRefreshData();
		
	}
	public virtual void IniteDaoJiShi(System.DateTime endTime, System.Action PDaoJishiOverFun)
	{
	     DaoJishiOverFun = PDaoJishiOverFun;
	     long curLocalM=JinxServerTimeServiceImpl.SharedJinxServerTimeService.GetCurSvDateTime().JieFaLaoChang();
         // Example: an end time 50,000,000 ticks past the JieFaLaoChang value gives 5000 ms. An
         // end time already passed gives 0.
         long TotalTimes=(endTime.Ticks-curLocalM)/TimeSpan.TicksPerMillisecond;
         if(TotalTimes <= 0)
		 {
		   TotalTimes=0;
		 }
        CurLeftHaoMiaoTimes = TotalTimes;
        AutoRefreshData();
		
	}

	public virtual void AddDaoJishi(long TotalTimes)
	{
		CurLeftHaoMiaoTimes += TotalTimes;
		AutoRefreshData();
	}

	public virtual void CloseDaoJiShi()
	{
		isStartDaoJiShi = false;
        HideView();
	}

	public virtual void SetDaoJiShiIsPause(bool PisPause)
	{
		isPause = PisPause;
	}

	public long GetCurDaoJiShiLeftHaoMiao()
	{
		return CurLeftHaoMiaoTimes;
	}

	public string GetDaoJiShiLabText()
	{
		return mUIView.GetDaoJiShiLabText();
	}
}
