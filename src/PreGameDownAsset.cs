using System.Collections.Generic;
using UnityEngine;
using System;

/***********
 * 统一更新文件
 */
public class PreGameDownAsset : MonoBehaviour
{
    public ReadyToStartGame readyToStartGame;

    /**
     * 本地的 md5版本信息
     */ 
    List<Md5VersionInfo> oldBundleInfoList = null;
    List<Md5VersionInfo> nowBundleInfoList = null;
    List<string> needDownLoadList = null;
    List<string> loadedAsset = null;
    bool useDownLoadFromNativeStrategy = false;//是否是用本地策略 


    public void StartDown(ReadyToStartGame callback)
    {
        readyToStartGame = callback;
#if UNITY_EDITOR
        SwitchToMainScene();
#else
        if (JinxServiceFactory.SharedJinxServiceFactory().isDownLoadAsset)
        {
            DownLoadAssetBundleInfo();
        }
        else
        {
            SwitchToMainScene();
        }
#endif
    }

    /**
     * 更新
     */
    void DownLoadAssetBundleInfo()
    {
        string oldText = "";
        string filePath = ReadWriteSupport.textLocalPath + "versionInfoMd5.txt";
        if (ReadWriteSupport.isExistFile(filePath))
        {
            oldText = (ReadWriteSupport.ReadNativeText(filePath))+"";
        }
        oldBundleInfoList = GetBundleInfo(oldText);
        string[] doWntext = new string[] { "versionInfoMd5", "dynamicUpdataData" };
        DownText(doWntext, DownLoadBundleInfoComplete);
    }


    /**
     *  文本下载完成
     */
    void DownLoadBundleInfoComplete(bool isSuccessed)
    {
        Destroy(gameObject.GetComponent<DownLoadTxtFile>());
        if (isSuccessed == true)
        {
            nowBundleInfoList = GetBundleInfo(AssetBundelPool.GetTxtFileWithName("versionInfoMd5"));

            //nowBundleInfoList 与  oldBundleInfoList 比较
            needDownLoadList = new List<string>();

            Dictionary<string, string> onlyDic = new Dictionary<string, string>();
            if (oldBundleInfoList != null)
            {
                for (int i = 0; i < oldBundleInfoList.Count; i++)
                {
                    onlyDic.Add(oldBundleInfoList[i].resourceName, oldBundleInfoList[i].md5);
                }
            }
            if (nowBundleInfoList == null)//没有获取到版本库，直接进去
            {
                SwitchToMainScene();
            }
            else
            {
                for (int i = 0; i < nowBundleInfoList.Count; i++)
                {
                    string itemName = nowBundleInfoList[i].resourceName;
                    string itemMd5 = nowBundleInfoList[i].md5;
                    if (!onlyDic.ContainsKey(itemName))
                    { //如果沒有本地的bundle 直接添加到  需要下载的列表中
                        needDownLoadList.Add(itemName);
                    }
                    else  //有，判断原始的 md5 是否改变了
                    {
                        string tempMd5;
                        onlyDic.TryGetValue(itemName, out tempMd5);
                        if (!itemMd5.Equals(tempMd5))
                        {
                            needDownLoadList.Add(itemName);
                        }
                    }

                }
                if (needDownLoadList.Count != 0)
                {
                    DownAssetBundle downAssetBundle = this.gameObject.AddComponent<DownAssetBundle>();
                    downAssetBundle.downPathListInfo = needDownLoadList;
                    downAssetBundle.downloadCompelete = DownAssetBundleComplete;
                    if (useDownLoadFromNativeStrategy && (nowBundleInfoList[0].downLoadType == 1))
                    {
                        // 只有在 直接从本地下载而不需要考虑网络 时 使用
                        downAssetBundle.downLoadFromNative = true;
                    }
                    else
                    {
                        downAssetBundle.downLoadFromNative = false;
                    }

                    downAssetBundle.StartDown();

                }
                else
                {
                    LoadAssetBundle();
                }
            }
        }
        else
        {
            //有些情况下是网络连接不好，所以点击按钮需要更新

            DownLoadAssetUiManager.ShowNetworkPage();
            LoadingTipsUIManager.ShowNetworkPage();
        }
    }


    void DownAssetBundleComplete(bool isSuccess)
    {
        Debug.Log("DownAssetBundleComplete===？" + isSuccess);
        if (isSuccess)
        {
            PreviewLabs.SunnyPlayerPrefs.SetBool(GMKeys.K_HASD, true, true);
            ReadWriteSupport.WriteTextToNative(ReadWriteSupport.textLocalPath, "versionInfoMd5" + ".txt", AssetBundelPool.GetBytesWithName("versionInfoMd5"));
            LoadAssetBundle();
        }
        else
        {
            DownLoadAssetUiManager.ShowNetworkPage();
            LoadingTipsUIManager.ShowNetworkPage();
        }
    }

    void LoadAssetBundle()
    {
        SwitchToMainScene();
    }

    void SwitchToMainScene()
    {
        if (readyToStartGame != null)
        {
            readyToStartGame();
        }
    }

    /**
     * 获取到的文本信息 --------------------------------------------------------
     */

    BundleVersion GetBundleVersionData(string data)
    {
        BundleVersion info = new BundleVersion();
        if (data != "")
        {
            string[] aa = data.Split('\n');
            for (int i = 1; i < aa.Length; i++)
            {
                if (aa[i].Trim().Length == 0)
                {
                    break;
                }
                string[] bb = aa[i].Split('\t',' ');
                bb = DeleteStringBlank.DeleteBlank(bb);
                info.bundleVersion = bb[0];
                info.updateTime = bb[1];
            }
        }
        else
        {
            info = null;
        }
        return info;
    }



    /**
     *  format  name md5
     */
    List<Md5VersionInfo> GetBundleInfo(string data)
    {
        List<Md5VersionInfo> infoList = new List<Md5VersionInfo>();
        if (data != "")
        {
            string[] aa = data.Split('\n');
            if (aa.Length <= 1)
            {
                return null;
            }
            for (int i = 1; i < aa.Length; i++)
            {
                if (aa[i].Trim().Length == 0)
                {
                    break;
                }
                Md5VersionInfo info = new Md5VersionInfo();
                string[] bb = aa[i].Split('\t', ' ');
                bb = DeleteStringBlank.DeleteBlank(bb);
                info.resourceName = bb[0];
                info.md5 = bb[1];
                info.downLoadType = int.Parse(bb[2]);

                infoList.Add(info);
            }
        }
        else
        {
            infoList = null;
        }
        return infoList;
    }


    /**
     * 文本 
     */
    void DownText(string[] needDownText, DownLoadTxtFile.DownLoadAllAsseteCompelete callback)
    {
        List<string> fileNameList = new List<string>();
        for (int i = 0; i < needDownText.Length; i++)
        {
            fileNameList.Add(string.Format(ReadWriteSupport.fmtUrlText, needDownText[i].Trim()));
        }

        DownLoadTxtFile downLoadTxtFile = this.gameObject.AddComponent<DownLoadTxtFile>();
        downLoadTxtFile.downloadLists = fileNameList;
        downLoadTxtFile.downLoadAllAsseteCompeleteEvent = callback;
        downLoadTxtFile.SartDown();
    }
    public delegate void ReadyToStartGame();
}
