/*
 * Buffers player inputs during a fever attack and replays one of them afterwards.
 * StartStorageOperate marks an attack in progress and opens a storage window after a short delay.
 * AddFeverOperateStrategyFirst records inputs only while that window is open. The end methods
 * close the window, after their delay or at once for EndAoeStorageImmediately, and pass one stored
 * input to Player.UserInput.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class FeverStorageInput : MonoBehaviour
{
	private void Start()
	{
		// Other methods use this list, so Start must run before them.
		this.operateStorageList = new List<int>();
	}

	public void AddFeverOperateStrategyFirst(int input)
	{
		if (!Player.sharedPlayer().isFever)
		{
			return;
		}
		if (this.canStorageOperate)
		{
			this.operateStorageList.Add(input);
		}
	}

	public void AddFeverOperate(int input, bool noAttacking)
	{
		if (!Player.sharedPlayer().isFever)
		{
			return;
		}
	}

	public void StartStorageOperate()
	{
		if (!Player.sharedPlayer().isFever)
		{
			return;
		}
		// A start while the window is already open is ignored, which keeps the inputs already
		// stored.
		if (this.canStorageOperate)
		{
			return;
		}
		this.isSetStorageToTrue = false;
		this.duringAttackingFeverMonster = true;
		this.operateStorageList.Clear();
		// Stopping and then starting by name restarts the delay and leaves one pending open.
		base.StopCoroutine("SetCanStorage");
		base.StartCoroutine("SetCanStorage");
	}

	private IEnumerator SetCanStorage()
	{
		// This counts scaled time: with the 0.1 default and a time scale of 0.2, the window opens
		// after 0.5 real seconds.
		yield return new WaitForSeconds(this.startStorageDelayTime);
		this.canStorageOperate = true;
		this.isSetStorageToTrue = true;
		yield break;
	}

	public void EndStorageOperate()
	{
		if (!Player.sharedPlayer().isFever)
		{
			return;
		}
		// If the end comes before the delayed open has run, the window opens now, so inputs made
		// during the end delay are still stored.
		if (!this.canStorageOperate && !this.isSetStorageToTrue)
		{
			this.isSetStorageToTrue = true;
			this.canStorageOperate = true;
		}
		base.StopCoroutine("SetEndStorage");
		base.StartCoroutine("SetEndStorage");
	}

	public void EndAoeStorageImmediately()
	{
		if (!this.canStorageOperate)
		{
			base.StopCoroutine("SetCanStorage");
		}
		this.canStorageOperate = false;
		this.duringAttackingFeverMonster = false;
		this.DoOperate();
	}

	public void EndAoeStorage()
	{
		base.StopCoroutine("SetAoeEndStotrage");
		base.StartCoroutine("SetAoeEndStotrage");
	}

	private IEnumerator SetAoeEndStotrage()
	{
		yield return new WaitForSeconds(this.aoeEndStorageDelayTime);
		this.canStorageOperate = false;
		this.duringAttackingFeverMonster = false;
		this.DoOperate();
		yield break;
	}

	private IEnumerator SetEndStorage()
	{
		yield return new WaitForSeconds(this.endStorageDelayTime);
		this.canStorageOperate = false;
		this.duringAttackingFeverMonster = false;
		this.DoOperate();
		yield break;
	}

	private void DoOperate()
	{
		if (this.operateStorageList.Count <= 0)
		{
			return;
		}
		// With stored inputs 2, 5, 3 and doFirstOperate false, UserInput receives 3, and the list
		// is then cleared.
		if (this.doFirstOperate)
		{
			Player.sharedPlayer().UserInput(this.operateStorageList[0]);
		}
		else
		{
			Player.sharedPlayer().UserInput(this.operateStorageList[this.operateStorageList.Count - 1]);
		}
		this.operateStorageList.Clear();
	}

	public bool GetCanStorage()
	{
		return this.canStorageOperate && Player.sharedPlayer().isFever;
	}

	public bool GetCanDoOperate()
	{
		// False only in fever while an attack is in progress, from its start until its close.
		return !Player.sharedPlayer().isFever || !this.duringAttackingFeverMonster;
	}

	public void ResetData()
	{
		this.duringAttackingFeverMonster = false;
		this.operateStorageList.Clear();
		this.canStorageOperate = false;
		base.StopCoroutine("SetCanStorage");
		base.StopCoroutine("SetEndStorage");
	}

	private List<int> operateStorageList;

	private bool canStorageOperate;

	private bool doFirstOperate;

	private bool duringAttackingFeverMonster;

	private bool isSetStorageToTrue;

	private float startStorageDelayTime = 0.1f;

	private float endStorageDelayTime = 0.1f;

	private float aoeEndStorageDelayTime = 0.1f;
}
