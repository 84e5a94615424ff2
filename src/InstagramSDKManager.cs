/*
 * Connects the app's share flow to Instagram through the Bridge InstagramApi. After init finishes,
 * the manager registers itself with ShareManager under ShareWay.ins. Each share method calls
 * startShare, checks that Instagram is installed, and then hands the request to the bridge. The
 * bridge reports back through ShareCallback, which posts the outcome to finishShare through
 * BrireRelThreadController. Byte-array images are first written to a temporary cache file, which
 * is deleted once the share finishes. The OpenApp variants return false and do nothing else.
 */
using Bridge.Common;
using Bridge.InstagramApi;
using UnityEngine;

public class InstagramSDKManager : BaseSDKManager<InstagramSDKManager>, IShareSDK
{
    private bool openDebug = false;

    /// <summary>
    /// Writes output only when openDebug is true; it starts false and nothing in this class sets
    /// it.
    /// </summary>
    private void Log(object msg)
    {
        if (openDebug)
        {
            Debug.Log($"InstagramSDKManager==={msg}");
        }
    }

    /// <summary>
    /// Registers with ShareManager whatever the init outcome, because the lambda never reads the
    /// success flag.
    /// </summary>
    public void InitInstagramSDKManager()
    {
        InstagramApi.Init(new InitCallback((bool success) =>
        {
            ShareManager.AddShareSDK(ShareWay.ins, this);
        }));
    }

    public bool IsInstalled()
    {
        return InstagramApi.IsInstalled();
    }

    public bool OpenApp()
    {
        return false;
    }

    public bool OpenAppAndCamara()
    {
        return false;
    }

    public bool OpenAppAndMedia(int mediaId)
    {
        return false;
    }

    public bool OpenAppAndUser(string username)
    {
        return false;
    }

    public bool OpenAppAndLocations(int locationId)
    {
        return false;
    }

    public bool OpenAppAndTags(string tagName)
    {
        return false;
    }

    public bool CanShare()
    {
        return true;
    }

    public void ShareImage(string imagePath, System.Action startShare, System.Action<bool, string> finishShare)
    {
        // startShare runs before the install check, so a caller without Instagram receives
        // startShare and then finishShare(false, "Instagram is not installed").
        startShare?.Invoke();
        if (!IsInstalled())
        {
            finishShare?.Invoke(false, "Instagram is not installed");
            return;
        }
        InstagramApi.ShareImage(imagePath, new ShareCallback(finishShare));
    }

    /// <summary>
    /// The method is async void, so callers cannot await it and learn the outcome only through
    /// finishShare. The bytes are saved under picName, and the first returned path is shared by
    /// path.
    /// </summary>
    public async void ShareImage(byte[] imageData, string picName, System.Action startShare, System.Action<bool, string> finishShare)
    {
        string cachePath = null;
        try
        {
            var cacheFile = new System.Collections.Generic.Dictionary<string, byte[]>();
            cacheFile.Add(picName, imageData);
            var paths = await ShareManager.SaveTemporaryCacheFile(cacheFile);
            cachePath = paths[0];
            // The wrapped callback reports to the caller first and then deletes the temporary
            // file.
            ShareImage(cachePath, startShare, (success, msg) =>
            {
                finishShare?.Invoke(success, msg);
                if (!string.IsNullOrEmpty(cachePath))
                {
                    System.IO.File.Delete(cachePath);
                }
            });
        }
        catch (System.Exception e)
        {
            // Failures while caching or starting the share are reported with the exception
            // message, and the file is removed if a path was already obtained.
            finishShare?.Invoke(false, e.Message);
            if (!string.IsNullOrEmpty(cachePath))
            {
                System.IO.File.Delete(cachePath);
            }
        }
    }

    public void ShareLink(string linkUrl, System.Action startShare, System.Action<bool, string> finishShare)
    {
        startShare?.Invoke();
        if (!IsInstalled())
        {
            finishShare?.Invoke(false, "Instagram is not installed");
            return;
        }
        InstagramApi.ShareLink(linkUrl, new ShareCallback(finishShare));
    }

    public void ShareVideo(string videoUrl, System.Action startShare, System.Action<bool, string> finishShare)
    {
        startShare?.Invoke();
        if (!IsInstalled())
        {
            finishShare?.Invoke(false, "Instagram is not installed");
            return;
        }
        InstagramApi.ShareVideo(videoUrl, new ShareCallback(finishShare));
    }

    /// <summary>
    /// Turns bridge init results into a bool: cancel and error both give false, and success gives
    /// true.
    /// </summary>
    private class InitCallback : IBridgeListener
    {
        private System.Action<bool> onInit;

        public InitCallback(System.Action<bool> onInit)
        {
            this.onInit = onInit;
        }

        public void OnCancel()
        {
            BrireRelThreadController.PostTask(() => onInit?.Invoke(false), true);
        }

        public void OnError(int errCode, string errMsg)
        {
            BrireRelThreadController.PostTask(() => onInit?.Invoke(false), true);
        }

        public void OnSuccess(string result)
        {
            BrireRelThreadController.PostTask(() => onInit?.Invoke(true), true);
        }
    }

    /// <summary>
    /// Turns bridge share results into finishShare arguments: cancel gives (false, "user cancel"),
    /// error gives (false, errMsg) with errCode dropped, and success gives (true, result).
    /// </summary>
    private class ShareCallback : IBridgeListener
    {
        private System.Action<bool, string> onShared;

        public ShareCallback(System.Action<bool, string> onShared)
        {
            this.onShared = onShared;
        }

        public void OnCancel()
        {
            BrireRelThreadController.PostTask(() => onShared?.Invoke(false, "user cancel"), true);
        }

        public void OnError(int errCode, string errMsg)
        {
            BrireRelThreadController.PostTask(() => onShared?.Invoke(false, errMsg), true);
        }

        public void OnSuccess(string result)
        {
            BrireRelThreadController.PostTask(() => onShared?.Invoke(true, result), true);
        }
    }
}
