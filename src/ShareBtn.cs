/*
 * ShareManager is a static registry holding one IShareSDK per ShareWay; each share call looks up
 * the way and forwards to its sdk, or logs an error and reports failure with "Unsupported" through
 * finishShare when nothing is registered. It also writes byte arrays as files into a SharePhotos
 * folder under Unity's temporary cache path. ShareBtnItem ties one button to a ShareWay and shows
 * it only when that way is registered and its sdk reports CanShare. ShareBtnList initializes eight
 * such items with one shared click handler, refreshes their visibility together and then asks its
 * UIGrid to re-lay out.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using BrireRel;
using UnityEngine;

public static class ShareManager
{
    /// <summary>
    /// Process-wide; AddShareSDK uses TryAdd, so the first sdk registered for a way is kept and
    /// later registrations for that way are ignored.
    /// </summary>
    private static Dictionary<ShareWay, IShareSDK> allShareSdks = new Dictionary<ShareWay, IShareSDK>();

    public const string SharePhotosTemporaryCacheDirName = "SharePhotos";
    public const bool isOpenShare = true;

    public static void AddShareSDK(ShareWay way, IShareSDK sdk)
    {
        allShareSdks.TryAdd(way, sdk);
    }
    
    public static bool IsOpenShareWay(ShareWay way)
    {
        // False both when the way was never registered and when its sdk's CanShare returns false.
        return allShareSdks.TryGetValue(way, out var shareSDK) && shareSDK.CanShare();
    }

    public static void ShareTexture(ShareWay way, string picName, byte[] imageBytes, Action startShare, Action<bool, string> finishShare)
    {
        if (allShareSdks.TryGetValue(way, out var shareSDK))
        {
            shareSDK.ShareImage(imageBytes, picName, startShare, finishShare);
        }
        else
        {
            Debug.LogError("未实现分享方式：" + way);
            // On this path startShare is not invoked and finishShare runs synchronously, so
            // callers must cope with a finish that has no preceding start.
            finishShare?.Invoke(false, "Unsupported");
        }
    }
    
    /// <summary>
    /// Same lookup and failure handling as the byte-array overload, but hands the sdk a file path
    /// instead of image bytes.
    /// </summary>
    public static void ShareTexture(ShareWay way, string imagePath, Action startShare, Action<bool, string> finishShare)
    {
        if (allShareSdks.TryGetValue(way, out var shareSDK))
        {
            shareSDK.ShareImage(imagePath, startShare, finishShare);
        }
        else
        {
            Debug.LogError("未实现分享方式：" + way);
            finishShare?.Invoke(false, "Unsupported");
        }
    }

    public static void ShareLink(ShareWay way, string uri, Action startShare, Action<bool, string> finishShare)
    {
        if (allShareSdks.TryGetValue(way, out var shareSDK))
        {
            shareSDK.ShareLink(uri, startShare, finishShare);
        }
        else
        {
            Debug.LogError("未实现分享方式：" + way);
            finishShare?.Invoke(false, "Unsupported");
        }
    }

    public static void ShareVideo(ShareWay way, string uri, Action startShare, Action<bool, string> finishShare)
    {
        if (allShareSdks.TryGetValue(way, out var shareSDK))
        {
            shareSDK.ShareVideo(uri, startShare, finishShare);
        }
        else
        {
            Debug.LogError("未实现分享方式：" + way);
            finishShare?.Invoke(false, "Unsupported");
        }
    }

    /// <summary>
    /// Keys are file names joined onto the cache folder; the returned paths follow the dictionary's
    /// enumeration order. Writes run concurrently and are awaited together, so a failed write
    /// surfaces as an exception from this await after the others have finished.
    /// </summary>
    public static async Task<string[]> SaveTemporaryCacheFile(Dictionary<string, byte[]> cacheDatas)
    {
        string cachePath = CheckSharePhotosTemporaryCacheDir();
        List<Task> tasks = new List<Task>();
        List<string> result = new List<string>();
        foreach (var pair in cacheDatas)
        {
            string path = System.IO.Path.Combine(cachePath, pair.Key);
            result.Add(path);
            if (File.Exists(path))
            {
                File.Delete(path);
            }
            tasks.Add(File.WriteAllBytesAsync(path, pair.Value));
        }

        await Task.WhenAll(tasks);
        return result.ToArray();
    }

    static string CheckSharePhotosTemporaryCacheDir()
    {
        // Created on demand, so the first SaveTemporaryCacheFile call has a folder to write into.
        string path = System.IO.Path.Combine(Application.temporaryCachePath, SharePhotosTemporaryCacheDirName);
        if (!Directory.Exists(path))
        {
            Directory.CreateDirectory(path);
        }

        return path;
    }
}

public class ShareBtnItem : MonoBehaviour
{
    private ShareWay curShareWay;
    private Action<ShareWay> mOnClickShareBtn;

    /// <summary>
    /// Must run before RefreshShareBtnState; until then curShareWay holds the enum's default value.
    /// </summary>
    public void InitShareBtn(ShareWay shareWay, Action<ShareWay> onClickShareBtn)
    {
        curShareWay = shareWay;
        mOnClickShareBtn = onClickShareBtn;
    }

    #region btnClick

    private void OnClickShareBtn()
    {
        // Passing the stored way lets one handler serve every button in the list.
        mOnClickShareBtn?.Invoke(curShareWay);
    }

    #endregion

    public void RefreshShareBtnState()
    {
        // Hides the whole item, not just its button graphic, when the way is unavailable.
        gameObject.SetActive(ShareManager.IsOpenShareWay(curShareWay));
    }
}

public class ShareBtnList : MonoBehaviour
{
    [SerializeField]
	private ShareBtnItem fb_ShareBtn;
	[SerializeField]
	private ShareBtnItem ins_ShareBtn;
	[SerializeField]
	private ShareBtnItem wxSession_ShareBtn;
	[SerializeField]
	private ShareBtnItem wxTimeline_ShareBtn;
	[SerializeField]
	private ShareBtnItem taptap_ShareBtn;
	[SerializeField]
	private ShareBtnItem xhs_ShareBtn;
	[SerializeField]
	private ShareBtnItem miniwx_ShareBtn;
	[SerializeField]
	private ShareBtnItem minidy_ShareBtn;
	[SerializeField]
	private GameObject gobjSaveImageBtn;
	private Action mOnClickSaveImage;
	
	/// <summary>
	/// Every item gets the same onClickShare and tells it apart only by ShareWay; note
	/// taptap_ShareBtn is bound to ShareWay.tt_moment.
	/// </summary>
	public void InitShareList(Action onClickSaveImage, Action<ShareWay> onClickShare)
	{
		mOnClickSaveImage = onClickSaveImage;
		fb_ShareBtn.InitShareBtn (ShareWay.fb, onClickShare);
		ins_ShareBtn.InitShareBtn (ShareWay.ins, onClickShare);
		wxSession_ShareBtn.InitShareBtn (ShareWay.wx_session, onClickShare);
		wxTimeline_ShareBtn.InitShareBtn (ShareWay.wx_timeline, onClickShare);
		taptap_ShareBtn.InitShareBtn (ShareWay.tt_moment, onClickShare);
		xhs_ShareBtn.InitShareBtn (ShareWay.xhs, onClickShare);
		miniwx_ShareBtn.InitShareBtn (ShareWay.mini_wx, onClickShare);
		minidy_ShareBtn.InitShareBtn (ShareWay.mini_dy, onClickShare);
	}

	public void ShowList(bool needShowSaveBtn)
	{
		gobjSaveImageBtn.SetActiveEx (needShowSaveBtn);
		fb_ShareBtn.RefreshShareBtnState ();
		ins_ShareBtn.RefreshShareBtnState ();
		wxSession_ShareBtn.RefreshShareBtnState ();
		wxTimeline_ShareBtn.RefreshShareBtnState ();
		taptap_ShareBtn.RefreshShareBtnState ();
		xhs_ShareBtn.RefreshShareBtnState ();
		miniwx_ShareBtn.RefreshShareBtnState ();
		minidy_ShareBtn.RefreshShareBtnState ();
		// Set after all visibility refreshes, so the grid lays out against the final set of active
		// buttons.
		GetComponent<UIGrid> ().repositionNow = true;
	}

	private void ClickSaveImage()
	{
		mOnClickSaveImage?.Invoke();
	}
}
