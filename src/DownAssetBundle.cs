/*
 * Downloads a caller-supplied list of asset bundles one at a time in a coroutine, from the
 * streaming assets folder or from the server, and writes each one to local storage. A local record
 * lists the fetched bundles with their md5 and download type. StartDown resets progress and starts
 * LoadGameObject, which reports false through downloadCompelete for each rejected or failed entry
 * and true once every entry has succeeded.
 */
using System.Text;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
public class DownAssetBundle : MonoBehaviour 
{
	/// <summary>
	/// Gets one entry per successful download; only its count is compared with downPathListInfo to
	/// decide success.
	/// </summary>
	private List<string> downedPathListInfo = new List<string> ();
	public List<string> downPathListInfo = null;
	private string pathHead="";
    public DownLoadCompelete downloadCompelete;
    public bool downLoadFromNative;

    public delegate void DownLoadCompelete(bool success);
	#region 加载资源
    IEnumerator LoadGameObject() 
	{
        string allreayDownloadVersionInfoMd5 = "";

        if (downLoadFromNative)
        {
            pathHead = ReadWriteSupport.pathStreamingAssets + ReadWriteSupport.m_curPlatform + "/bundle/";
        }
        else
        {
			pathHead = ReadWriteSupport.serviceAddres+ "bundle/";
		}

        ReadWriteSupport.WriteTextToNative(ReadWriteSupport.textLocalPath, "versionInfoMd5Temp.txt", AssetBundelPool.GetBytesWithName("versionInfoMd5"));
        var serverAssetbundleInfoMd5 = AssetBundelPool.GetTxtFileWithName("versionInfoMd5");
        try
        {
            // Holds the record of earlier downloads; if the read throws, it stays empty and the
            // record is rebuilt from this run alone.
            allreayDownloadVersionInfoMd5 = ReadWriteSupport.ReadNativeText(ReadWriteSupport.textLocalPath + "versionInfoMd5.txt");
        }
        catch
        {
        }

        List<Md5VersionInfo> nowBundleInfoList = GetBundleInfo (serverAssetbundleInfoMd5);
		for (int i = 0; i < downPathListInfo.Count; i++) 
		{
			if (!IsInsideFolder(ReadWriteSupport.asseBundleLocalPath + "bundle/", downPathListInfo[i]))
			{
				Debug.LogError ("invalid bundle name         " + downPathListInfo[i]);

                // Saves the record gathered so far before reporting failure, so entries already
                // fetched are kept.
                var keptInfo = new UTF8Encoding().GetBytes(allreayDownloadVersionInfoMd5);
                ReadWriteSupport.WriteTextToNative(ReadWriteSupport.textLocalPath, "versionInfoMd5.txt", keptInfo);
                downloadCompelete(false);
				continue;
			}
			string abUrl =pathHead + downPathListInfo[i].Replace("\\", "/");
			var download = new WWW (abUrl);
			yield return download;


            // A response with no error but zero bytes also counts as a failure. The loop goes on
            // afterwards, so one run can report false more than once.
            if (!string.IsNullOrEmpty (download.error)||(string.IsNullOrEmpty(download.error) && download.bytesDownloaded == 0)) 
			{
				Debug.LogError (download.error+ "         " +pathHead + downPathListInfo[i]);

                var downedInfo = new UTF8Encoding().GetBytes(allreayDownloadVersionInfoMd5);
                ReadWriteSupport.WriteTextToNative(ReadWriteSupport.textLocalPath, "versionInfoMd5.txt", downedInfo);
                downloadCompelete(false);
			} 
			else 
			{
                var bytes = download.bytes;
                var offset = bytes.Length;
                ReadWriteSupport.WriteAssetbundleToNative(ReadWriteSupport.asseBundleLocalPath + "bundle/", downPathListInfo[i], bytes, offset);
                downedPathListInfo.Add(ReadWriteSupport.serviceAddres + downPathListInfo[i]);
                for (int j = 0; j < nowBundleInfoList.Count; j++)
                {
                    if (nowBundleInfoList[j].resourceName == downPathListInfo[i])
                    {
                        // Appends a line in the layout GetBundleInfo reads: name, tab, md5, tab,
                        // type, for example ui.bundle, abc, 1.
                        allreayDownloadVersionInfoMd5 = allreayDownloadVersionInfoMd5 + "\n" + nowBundleInfoList[j].resourceName + "\t" + nowBundleInfoList[j].md5 + "\t" + nowBundleInfoList[j].downLoadType.ToString();
                        break;
                    }
                }
                // Saves the record only at indices 0, 5, 10 and so on; lines appended in between
                // stay in memory until the next such index or a failure path writes them.
                if (i % 5 == 0)
                {
                    var downedInfo = new UTF8Encoding().GetBytes(allreayDownloadVersionInfoMd5);
                    ReadWriteSupport.WriteTextToNative(ReadWriteSupport.textLocalPath, "versionInfoMd5.txt", downedInfo); 
                }
			}
			if (downedPathListInfo.Count == downPathListInfo.Count && downloadCompelete != null) 
			{
                downloadCompelete(true);
			}
		
        }
    }

    public void StartDown()
    {
		Debug.LogError ("down load assetbundle  ...  ");
		downedPathListInfo.Clear ();
		this.StartCoroutine ("LoadGameObject");
        // With an empty list the loop never reaches its completion check, so success is reported
        // here instead.
        if (downPathListInfo.Count == 0 && downloadCompelete != null)
        {
            downloadCompelete(true);
        }
     }
	#endregion

	private static bool IsInsideFolder(string folder, string name)
	{
		if (string.IsNullOrEmpty(name))
		{
			return false;
		}
		try
		{
			string baseFull = System.IO.Path.GetFullPath(string.IsNullOrEmpty(folder) ? "." : folder);
			// The trailing separator keeps a sibling folder such as bundle2 from passing the
			// prefix test for bundle.
			if (!baseFull.EndsWith(System.IO.Path.DirectorySeparatorChar.ToString()))
			{
				baseFull += System.IO.Path.DirectorySeparatorChar;
			}
			string targetFull = System.IO.Path.GetFullPath(System.IO.Path.Combine(baseFull, name.Replace("\\", "/")));
			// A name like ../x resolves outside the folder and fails; any exception during path
			// resolution also yields false.
			return targetFull.StartsWith(baseFull, System.StringComparison.Ordinal);
		}
		catch (System.Exception)
		{
			return false;
		}
	}

	List<Md5VersionInfo> GetBundleInfo(string data)
	{
		List<Md5VersionInfo> resourceInfo = new List<Md5VersionInfo> ();
		if (data != "") 
		{
			string[] tempInfo = data.Split('\n');
			// Empty data, or text with only one line, yields null; otherwise the first line is
			// treated as a header and skipped.
			if (tempInfo.Length <= 1)
			{
				return null;
			}
			for (int i = 1; i < tempInfo.Length; i++) 
			{
                if (tempInfo[i].Trim().Length == 0)
                {
                    // Parsing stops at the first blank line and ignores everything after it.
                    break;
                }
                Md5VersionInfo tempVersionInfo = new Md5VersionInfo();
				string[] tempChildInfo = tempInfo [i].Split(new char[2]{'\t',' '});
                tempChildInfo = DeleteStringBlank.DeleteBlank (tempChildInfo);
				tempVersionInfo.resourceName = tempChildInfo [0];
				tempVersionInfo.md5 = tempChildInfo [1];

				// Fields are split on tabs or spaces; int.Parse throws if the third field is not a
				// number.
				tempVersionInfo.downLoadType = int.Parse (tempChildInfo [2]);
				resourceInfo.Add (tempVersionInfo);
			}
		} 
		else
		{
			resourceInfo = null;
		}
		return resourceInfo;
	}
}
