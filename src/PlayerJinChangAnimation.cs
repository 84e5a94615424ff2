/*
 * Plays the character entrance clip and lets callers wait for its end through the static
 * CheckAnimation. If the clip has already started and finished, the callback runs at once.
 * Otherwise it is stored for OnFinishJueSeJinChang. OnDestroy resets the static flags so a new
 * scene starts fresh.
 */
using System;
using UnityEngine;

public class PlayerJinChangAnimation : MonoBehaviour
{
	public static PlayerJinChangAnimation Instance;

	[SerializeField]
	private Animation jinChangAnimation;

	private static bool isPlaying;

	private static bool isStarted;

	private static Action mOnFinishPlay;

	private void Awake()
	{
		Instance = this;
	}

	private void OnDestroy()
	{
		isStarted = false;
		isPlaying = false;
	}

	public void PlayJueSeJinChangAnimation()
	{
		isStarted = true;
		isPlaying = true;
		jinChangAnimation.Play("QUASAVIKJuese");
	}

	private void OnFinishJueSeJinChang()
	{
		isPlaying = false;
		if (mOnFinishPlay != null)
		{
			mOnFinishPlay();
			mOnFinishPlay = null;
		}
	}

	public static void CheckAnimation(Action onFinishPlay)
	{
		if (isStarted && !isPlaying)
		{
			if (onFinishPlay != null)
			{
				onFinishPlay();
			}
			// Drops any earlier stored callback, so it cannot fire later after this one already
			// ran.
			mOnFinishPlay = null;
		}
		else
		{
			mOnFinishPlay = onFinishPlay;
		}
	}
}
