/*
 * Base component that preloads pooled instances once per object. Subclasses register names and
 * counts in InitePrefaInfo during Awake. About 0.1 seconds after Start, a single coroutine runs
 * the unload step, the subclass's before-hook, the pooled preloading and then the after-hook, in
 * that order. Progress is counted by AddCountCallBack, which is handed to
 * ObjectPool.DefaultObjectPool.PreLoadInstantiate.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


public abstract class ObjectPoolPreload : MonoBehaviour
{
	private bool started = false;
	private Dictionary<string, int> DicJiaZaiPrefaNameCount = new();

	private void Awake()
	{
		InitePrefaInfo();
	}

	private void Start()
	{
		if (!started)
		{
			Debug.Log("InvokeFunc");
			CancelInvoke("InvokeFunc");
			// Invoke and StartCoroutine find InvokeFunc and StartPreloadObjects by string, so
			// renaming either method stops the preload without a compile error. CancelInvoke keeps
			// at most one call pending.
			Invoke("InvokeFunc", 0.1f);
		}
	}

	protected abstract void InitePrefaInfo();

	protected abstract IEnumerator StartPreloadBefroAsset();

	protected abstract IEnumerator StartPreloadAfterAsset();

	protected virtual IEnumerator UnloadUnusedAssets()
	{
		ResourceManager.UnloadUnusedAssets();
		GC.Collect();
		yield return new WaitForEndOfFrame();
	}

	protected void AddPrePrefabInfo(string name, int count = 1)
	{
		// Duplicate names keep their first count: adding "Bullet" with 5 and then with 2 preloads
		// 5.
		DicJiaZaiPrefaNameCount.TryAdd(name, count);
	}

	private int MaxCountOnePrefab = 0;
	private int CurAddCount = 0;
	private bool CanMoveNext = false;
	private void MultiplePreload(string name, int count)
	{
		MaxCountOnePrefab = count;
		CurAddCount = 0;
		CanMoveNext = false;
		ObjectPool.DefaultObjectPool.PreLoadInstantiate(name, count, AddCountCallBack);
	}

	private void AddCountCallBack()
	{
		CurAddCount++;
		// Example: entries of 3 and 2 make the total 5, and only the fifth callback sets
		// CanMoveNext. MultiplePreload shares these counters, so it must not run while
		// PreloadObjects is waiting.
		if (CurAddCount == MaxCountOnePrefab)
		{
			CanMoveNext = true;
		}
		AddCountCallBackShow();
	}

	protected abstract void AddCountCallBackShow();

	private void InvokeFunc()
	{
		if (!started)
		{
			StartCoroutine("StartPreloadObjects");
			started = true;
		}
	}

	private IEnumerator StartPreloadObjects()
	{
		yield return UnloadUnusedAssets();
		yield return StartPreloadBefroAsset();
		yield return PreloadObjects();
		yield return StartPreloadAfterAsset();
	}

	protected virtual IEnumerator PreloadObjects()
	{
		MaxCountOnePrefab = 0;
		CurAddCount = 0;
		CanMoveNext = false;
		foreach (var JiaZai in DicJiaZaiPrefaNameCount)
		{
			MaxCountOnePrefab += JiaZai.Value;
			ObjectPool.DefaultObjectPool.PreLoadInstantiate(JiaZai.Key, JiaZai.Value, AddCountCallBack);
		}
		yield return new WaitUntil(() => CanMoveNext);
	}
}
