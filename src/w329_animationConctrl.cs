/*
 * Wraps a serialized Animation so that the private methods play the CountBlue or CountRed clip, or
 * stop it.
 */
using UnityEngine;

public class w329_animationConctrl : MonoBehaviour
{
	[SerializeField]
	private Animation NeedConctrol;

	private void PlayCountBlue()
	{
		this.NeedConctrol.Play("w329-CountBlue");
	}

	private void PlayCountRed()
	{
		this.NeedConctrol.Play("w329-CountRed");
	}

	private void StopAnimation()
	{
		this.NeedConctrol.Stop();
	}
}
