/*
 * A pooled trigger object that shows a child effect when PlayerNoumenon enters it and hides the
 * effect again when the pool resets it.
 */
using UnityEngine;
using System.Collections;
/// <summary>
/// 特效激活
/// </summary>
public class EffectEnabler : PoolObjectBehavior {

	public GameObject effectObeject;

	void OnTriggerEnter(Collider other)
	{
		if (other.gameObject.name == "PlayerNoumenon")
		{
			effectObeject.SetActive(true);
			
			StartCoroutine(playQianZiAudio());
		}
	}

	/// <summary>
	/// Both transforms are ignored, and hiding the effect here makes a reused object start with it
	/// switched off.
	/// </summary>
	public override void Reset (UnityEngine.Transform bornTransform, UnityEngine.Transform localTransform)
	{
		effectObeject.SetActive (false);
	}


	IEnumerator playQianZiAudio()
	{
		yield return new WaitForSeconds(0.1f);
	}
}
