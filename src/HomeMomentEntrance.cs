/*
 * Shows the entrance to the embedded moment pages only when the moment SDK reports it is open, and
 * drives a red-point badge from a new-moment count. InitMomentEntrance, run from Start, registers
 * the SDK callbacks, binds the count to the badge and requests notifications; OnDestroy removes
 * the same callbacks. The notice callback sets the count, and closing the moment pages resets it
 * to zero. Opening the pages mutes master volume and closing them unmutes it.
 */
using BrireRel;
using UnityEngine;

public class HomeMomentEntrance : MonoBehaviour
{
	[SerializeField]
	private GameObject gobjRedPoint;

	/// <summary>
	/// The badge follows this value: anything above zero shows gobjRedPoint.
	/// </summary>
	private BindableProperty<int> mNewMomentCount = new BindableProperty<int>(true, 0);

	private IMomentSDK momentSDK => IMomentSDK.Instance;

	private void Start()
	{
		InitMomentEntrance();
	}

	private void OnDestroy()
	{
		if (momentSDK.IsOpen)
		{
			momentSDK.RemoveOnMomentPublishCallback(OnMomentPublishCallback);
			momentSDK.RemoveOnMomentPublishPageCloseCallback(OnMomentPublishPageCloseCallback);
			momentSDK.RemoveOnMomentGetNoticeCallback(OnMomentGetNoticeCallback);
			momentSDK.RemoveOnMomentOpenCallback(OnMomentOpenCallback);
			momentSDK.RemoveOnMomentCloseCallback(OnMomentCloseCallback);
			momentSDK.RemoveOnMomentAutoCloseCallback(OnMomentAutoCloseCallback);
			momentSDK.RemoveOnMomentLoggedCallback(OnMomentLoggedCallback);
			momentSDK.RemoveOnMomentSceneEventCallback(OnMomentSceneEventCallback);
			mNewMomentCount.RemoveEvent(OnChangeNewMomentCount);
		}
	}

	public void InitMomentEntrance()
	{
		// Hidden first, so the entrance stays off and nothing is registered when the SDK is not
		// open.
		base.gameObject.SetActive(value: false);
		if (!momentSDK.IsOpen)
		{
			return;
		}
		base.gameObject.SetActive(value: true);
		gobjRedPoint.SetActive(value: false);
		momentSDK.AddOnMomentPublishCallback(OnMomentPublishCallback);
		momentSDK.AddOnMomentPublishPageCloseCallback(OnMomentPublishPageCloseCallback);
		momentSDK.AddOnMomentGetNoticeCallback(OnMomentGetNoticeCallback);
		momentSDK.AddOnMomentOpenCallback(OnMomentOpenCallback);
		momentSDK.AddOnMomentCloseCallback(OnMomentCloseCallback);
		momentSDK.AddOnMomentAutoCloseCallback(OnMomentAutoCloseCallback);
		momentSDK.AddOnMomentLoggedCallback(OnMomentLoggedCallback);
		momentSDK.AddOnMomentSceneEventCallback(OnMomentSceneEventCallback);
		// invokeOnAdded makes the badge match the current count at once instead of waiting for the
		// next change.
		mNewMomentCount.AddEvent(OnChangeNewMomentCount, -1, invokeOnAdded: true);
		momentSDK.FetchNotification();
	}

	public void ShowEntrance(bool show)
	{
		base.gameObject.SetActive(momentSDK.IsOpen && show);
	}

	public void ShowMomentEntrance(bool show)
	{
		// Moves the entrance off to x = -1000 rather than deactivating it, unlike ShowEntrance.
		UIViewEx.SetLocalVector3_X(base.transform, show ? 0 : (-1000));
	}

	private void OnChangeNewMomentCount(int count)
	{
		gobjRedPoint.SetActive(count > 0);
	}

	private void OnClickEntrance()
	{
		momentSDK.OpenMoment();
	}

	private void OnMomentPublishCallback(bool success, string msg)
	{
		Debug.Log($"完成一键发布动态：{success}，消息：{msg}");
	}

	private void OnMomentPublishPageCloseCallback()
	{
		Debug.Log("关闭一键发布动态界面");
	}

	private void OnMomentGetNoticeCallback(bool success, string msg)
	{
		Debug.Log("获取动态消息回调===msg==="+msg);
		int value = 0;
		if (success)
		{
			// On success msg is parsed as the count; on failure the count becomes 0, which hides
			// the badge.
			value = IntTool.Parse(msg);
		}
		mNewMomentCount.Value = value;
	}

	private void OnMomentOpenCallback()
	{
		AudioMixerManager.ShareSingleTon.MuteMasterVolume(isMute: true);
		Debug.Log("打开动态界面");
	}

	private void OnMomentCloseCallback()
	{
		AudioMixerManager.ShareSingleTon.MuteMasterVolume(isMute: false);
		Debug.Log("关闭动态界面");
		mNewMomentCount.Value = 0;
	}

	private void OnMomentAutoCloseCallback(bool isConfirm)
	{
		Debug.Log("游戏内告知内嵌动态，这个时候需要关闭动态了，用户的决定是" + (isConfirm ? "确认" : "取消"));
	}

	private void OnMomentLoggedCallback()
	{
		Debug.Log("在内嵌动态登录成功");
	}

	private void OnMomentSceneEventCallback(string msg)
	{
		Debug.Log("调用了场景化入口\n" + msg);
	}
}
