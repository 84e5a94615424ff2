/*
 * Presents idle earnings: boss level, hourly rate, accumulated amount and time labels, and one of
 * three coin models chosen by tier. SetCurShouYiCoinModel records the model before
 * GetCoinTweenCoinModel sends its coins toward a target. The fly-off hides the UI and launches
 * each coin in turn; DoShow turns the UI and model roots back on. Coroutines are started by name
 * so the named StopCoroutine calls can stop them.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using BrireRel;

public class JXDGGuaJiShouYiWindowView : ViewBase
{
    [SerializeField]
    private UILabel _labBossLevel;

    [SerializeField]
    private UILabel _labGuaJiSY;

    [SerializeField]
    private UILabel _labCurLeijiShouYi;

    [SerializeField]
    private UILabel _labCurLeiJiTimes;

    [SerializeField]
    private GameObject _maxCoinModel;

    [SerializeField]
    private GameObject _midCoinModel;

    [SerializeField]
    private GameObject _lowCoinModel;

    [SerializeField]
    private GameObject _UIParent;

    [SerializeField]
    private GameObject _ModelJieDian;

	[SerializeField]
	private GameObject _gobjGuideQuanQuan;//引导的时候出现的圈圈view

    /// <summary>
    /// Set only by SetCurShouYiCoinModel and null until then; when it is null,
    /// GetCoinTweenCoinModel hides the window instead of animating.
    /// </summary>
    private GameObject curShowCoinCountModel;

    [SerializeField]
    private GameObject ShineTeXiao;

	public override void DoShow()
	{
		// Restores the UI root that GetCoinTweenCoinModel switches off.
		_UIParent.SetActive(true);
		_ModelJieDian.SetActive(true);
		base.DoShow();
	}

	public void SetCurShouYiBaseInfo(int bossLevel,int curShouYi)
    {
        SetBossLevel(bossLevel);
        SetCurBossLevelShouYi(curShouYi);
    }

    public void SetCurLeiJiShouYi(int leiJiShouYi)
    {
        _labCurLeijiShouYi.SetTextEx(leiJiShouYi);
    }

    public void SetCurLeiJiTimes(long leiJiHaoMiao)
    {
        string LeijiTimes = GetLeiJiTimeGeShi(leiJiHaoMiao);
        // Example: 5,400,000 ms gives "1h30m", shown as "1h30m/8h".
        _labCurLeiJiTimes.SetTextEx(LeijiTimes+"/8h");
    }

    public void SetCurShouYiCoinModel(GJShouYiShuLiangType curType)
    {
        _maxCoinModel.SetActive(curType == GJShouYiShuLiangType.Max);
        _midCoinModel.SetActive(curType == GJShouYiShuLiangType.Mid);
        _lowCoinModel.SetActive(curType == GJShouYiShuLiangType.Low);
        curShowCoinCountModel = null;
        switch (curType)
        {
            case GJShouYiShuLiangType.Max:
                curShowCoinCountModel = _maxCoinModel;
                break;
            case GJShouYiShuLiangType.Mid:
                curShowCoinCountModel = _midCoinModel;

                break;
            case GJShouYiShuLiangType.Low:
                curShowCoinCountModel = _lowCoinModel;
                break;
        }
        // Every coin child is switched on, whatever state an earlier use left it in.
        for(int i = 0; i < curShowCoinCountModel.transform.childCount; i++)
        {
            curShowCoinCountModel.transform.GetChild(i).SetActiveEx(true);
        }
        ShineTeXiao.gameObject.SetActive(true);
    }



    private string GetLeiJiTimeGeShi(long leiJiHaoMiao)
    {
        // Hours are whole hours of the millisecond total and minutes are the remainder within the
        // hour, so 3,660,000 ms gives 1 hour and 1 minute.
        int Hour = (int)(leiJiHaoMiao / 1000 / 60 / 60);
        int Minit = (int) (leiJiHaoMiao / 1000 / 60 % 60);
        string TimeGehsi = "";
        if (Hour < 0)
        {
            if (Minit < 0)
            {
                TimeGehsi = "1m";
            }
            else
            {
                TimeGehsi = string.Format("{0}m", Minit);
            }
        }
        else
        {
            TimeGehsi = string.Format("{0}h{1}m", Hour, Minit);
        }

        return TimeGehsi;
    }

    private void SetBossLevel(int bossLevel)
    {
        _labBossLevel.SetTextEx(string.Format("LV.{0}",bossLevel));
    }

    private void SetCurBossLevelShouYi(int curShouYi)
    {
        _labGuaJiSY.SetTextEx(string.Format("{0}/1h", curShouYi));
    }




    public void GetCoinTweenCoinModel(GameObject targetGobj)
    {

        if (curShowCoinCountModel == null)
        {
            DoHide();
            return;
        }
        _UIParent.SetActive(false);
        // Stopping by name first means a repeat call restarts the sequence rather than running two
        // at once.
        StopCoroutine("StartDoTweenCoin");
        Vector3 targetVector3 = targetGobj.transform.position;
        for (int i = 0; i < curShowCoinCountModel.transform.childCount; i++)
        {
            // Every child needs a JXDGGuaJiLeiJiWinCoinModelContral, and all of them receive the
            // target before any starts moving.
            curShowCoinCountModel.transform.GetChild(i).GetComponent<JXDGGuaJiLeiJiWinCoinModelContral>().IniteTargetVector3(targetVector3);
        }
        ShineTeXiao.gameObject.SetActive(false);
        StartCoroutine("StartDoTweenCoin");

    }

    IEnumerator StartDoTweenCoin()
    {
        for (int i = 0; i < curShowCoinCountModel.transform.childCount; i++)
        {
            curShowCoinCountModel.transform.GetChild(i).GetComponent<JXDGGuaJiLeiJiWinCoinModelContral>().StartTweenPos();
            // Launches are staggered by 0.08 seconds, so ten coins start over 0.72 seconds.
            yield return new WaitForSeconds(0.08f);
        }
    }

    public void StopTweenCoin()
    {
        StopCoroutine("StartDoTweenCoin");
        // Without a chosen model there are no coins to stop, so only the coroutine is halted.
        if (curShowCoinCountModel != null)
        {
            for (int i = 0; i < curShowCoinCountModel.transform.childCount; i++)
            {
                curShowCoinCountModel.transform.GetChild(i).GetComponent<JXDGGuaJiLeiJiWinCoinModelContral>().StopTween();
            }
        }
    }

	/// <summary>
	/// 展示隐藏 引导 全屏view
	/// </summary>
	/// <param name="show"></param>
	public void ShowGobjGuideQuanQuan(bool show)
	{
		_gobjGuideQuanQuan.SetActiveEx(show);
	}

	private void OnDestroy()
	{
		// Stops the staggered launch when the object is destroyed.
		StopAllCoroutines();
	}

	private void OnDisable()
	{
		// Disabling also stops it, so a reopened window does not resume half a sequence.
		StopAllCoroutines();
	}
}
