/*
 * Animates the object's local scale with a DOTween sequence whenever it is enabled, and plays a
 * sound alongside it. With Auto set, OnEnable fills in a two-step preset when no scale list is
 * set. StartTween then snaps to scaleForBegin and adds one linear tween per myScale entry.
 * No_TimeScale goes to SetUpdate, so true makes the tweens ignore Time.timeScale, and it also
 * picks the audio call. OnDisable kills the sequence, snaps to the last target and stops the
 * sound.
 */
using DG.Tweening;
using UnityEngine;
using BrireRel;

public class MyTweenScale : MonoBehaviour {
	enum SFXType {
		None,
		TanChuang,
		ZhanKai,	
		HuaRu,
	}

	AudioService audioService {
		get {
			return JinxServiceFactory.SharedJinxServiceFactory ().GetAudioService ();
		}
	}

	public bool Auto = true;

	[SerializeField][CustomLabel("初始Scale",0f)]
	Vector3 scaleForBegin = Vector3.one;

	[SerializeField][CustomLabel("Tween坐标列表",0f)]
	Vector3[] myScale;

	public float[] time;
	[SerializeField]bool ZhanKaiY;
	[SerializeField]bool ZhanKaiX;
	[SerializeField]SFXType sfxType = SFXType.None;

	[SerializeField]string SpecialTanChuangAudio = "";
	[SerializeField]string SpecialZhanKaiAudio = "";

	// 用于不受时间缩放影响的动画
	[SerializeField]bool No_TimeScale = false;

	private Sequence myTweens;

	public void StartTween()
	{

		myTweens = DOTween.Sequence ();
		transform.localScale = scaleForBegin;
		for(int i = 0; i < myScale.Length; i++)
		{	
			// time needs at least as many entries as myScale. For example, the ZhanKaiX preset
			// goes from (0.5,1,1) to (0.75,1,1) in 0.03 s, then to (1,1,1) in 0.05 s.
			myTweens.Append(DOTween.To(()=>transform.localScale,x=>transform.localScale=x,myScale[i],time[i]).SetEase(Ease.Linear).SetUpdate(No_TimeScale));
		}
		myTweens.SetUpdate(No_TimeScale);
		myTweens.Play ();

	}

	bool mStart = false;

	private void PlaySFX()
	{


		audioService.StopAudio ("KejiTaskIn");
		// Any earlier play of the clip is stopped first, and the same No_TimeScale choice as the
		// tween picks the call.
		if (No_TimeScale == true) {
			audioService.PlaytAudioWithOutPause ("KejiTaskIn", 0.6f);
		}
		else
		{
			audioService.PlaytAudio ("KejiTaskIn", 0.6f, false);
		}
	}

	private void Dotween()
	{	
		if (!Auto) 
		{
			return;		
		}

		
			// A preset is used only when no list is set. ZhanKaiY wins if both flags are on and
			// clears ZhanKaiX, and with neither flag set the X preset is used.
			if (myScale == null || myScale.Length == 0) {
				
				
				if (ZhanKaiY) {
					ZhanKaiX = false;
					UseZhanKaiY ();
				} else if (ZhanKaiX) {
					ZhanKaiY = false;
					UseZhanKaiX ();
				} else {
					
					UseZhanKaiX ();
				}
			}
		

		StartTween ();
		PlaySFX ();


	}
	void OnEnable()
	{
		
		
		Dotween ();
	}
	/// <summary>
	/// Unity runs Start after the first OnEnable, so this sets the scale to the first target once.
	/// </summary>
	void Start(){
		if (!mStart)
		{
			mStart = true;
			ResetToBegin();
		}
	} 

	void OnDisable()
	{
		if (myTweens != null)
		{
			// Nulling the sequence lets the next OnEnable build a fresh one, and ResetToEnd leaves
			// the object at its final scale.
			myTweens.Kill();
			myTweens = null;
		}
		ResetToEnd();
		audioService?.StopAudio("KejiTaskIn");
	}

	private void UseDefault()
	{
		scaleForBegin = new Vector3 (1f, 1f, 1f);
		myScale = new Vector3[2];
		myScale [0] = new Vector3 (1.05f, 1.05f, 1.05f);
		myScale [1] = new Vector3 (1f, 1f, 1f);

		time = new float[2];
		time [0] = 0.05f;
		time [1] = 0.05f;
	}

	private void UseZhanKaiY()
	{
		scaleForBegin = new Vector3 (1f, 0.5f, 1f);
		myScale = new Vector3[2];
		myScale [0] = new Vector3 (1f, 0.75f, 1f);
		myScale [1] = new Vector3 (1f, 1f, 1f);

		time = new float[2];
		time [0] = 0.03f;
		time [1] = 0.05f;
	}

	private void UseZhanKaiX()
	{
		scaleForBegin = new Vector3 (0.5f, 1f, 1f);
		myScale = new Vector3[2];
		myScale[0] = new Vector3 (0.75f, 1f, 1f);
		myScale [1] = new Vector3 (1f, 1f, 1f);

		time = new float[2];
		time [0] = 0.03f;
		time [1] = 0.05f;
	}

	private void ResetToBegin()
	{
		if (myScale.Length > 0)
		{
			transform.localScale = myScale[0];
		}
	}

	public void ResetToEnd()
	{
		if (myScale.Length > 0)
		{
			transform.localScale = myScale[myScale.Length- 1];
		}
	}
}
