/*
 * Plays named sound cues through the shared audio service and stops the SFX_Ding2 cue on request.
 * The two serialized flags each mute one cue on this instance. The static StopALLNoise and
 * ForceStopNoise switches are shared by every instance and gate only the SFX_Ding2 play call.
 */
using UnityEngine;

public class GuidePanleSFX : MonoBehaviour
{
	[SerializeField]
	private bool DontMakeNoise;
	[SerializeField]
	private bool DontMakeNoise2;
	[SerializeField]
	private bool ShouYeGuideSpx;
	private AudioService mAudioService {
		get {
			return JinxServiceFactory.SharedJinxServiceFactory().GetAudioService();
		}
	}

	public static bool StopALLNoise;
	public static bool ForceStopNoise;

	/// <summary>
	/// True when ForceStopNoise is set, or when StopALLNoise is set and this instance has
	/// ShouYeGuideSpx checked.
	/// </summary>
	bool StopNoise{
		get{
			if(ForceStopNoise)
				return true;
			if (StopALLNoise && ShouYeGuideSpx)
				return true;
			return false;
		}
	}

	void PanleShowSFX()//主页引导界面出现 
	{
		if(!DontMakeNoise2)
		mAudioService.PlayYinXiao ("KejiTaskIn",0.6f);
	}

	void QuanQuanShowSFX() //引导动画 
	{
		// The cue is also skipped while a scene switch is loading.
		if (!DontMakeNoise && !SwitchSceneLoadingCover.isLoading && !StopNoise) {
			mAudioService.PlayYinXiao ("SFX_Ding2",0.6f);
		}
	}

	void StopQuanquanSFX()//关闭引导动画 
	{
		mAudioService.StopAudio ("SFX_Ding2");
	}

	void JianTouSFX()//底部箭头出现 
	{
		mAudioService.PlayYinXiao ("SFX_TaskOut", 1f);
	}

	void Dagou()//大勾出现 
	{
		mAudioService.PlayYinXiao ("SFX_Beat", 1f);
	}

	void TimePlus()//主页时间的增加 
	{
		mAudioService.PlayYinXiao ("TimePlus", 1f);
	}
		
}
