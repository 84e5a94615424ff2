/*
 * Downloads each URL in downloadLists one after another in a coroutine and stores the results for
 * later lookup. A file's key is the last path segment cut at its first dot, so dir/config.txt
 * becomes config. Each failed entry raises downLoadAllAsseteCompeleteEvent with false, and the
 * loop keeps going with the rest. The event gets true only when every entry succeeded.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DownLoadTxtFile : MonoBehaviour
{
    public delegate void DownLoadAllAsseteCompelete(bool isComplete);

    public List<string> downloadLists;
    public DownLoadAllAsseteCompelete downLoadAllAsseteCompeleteEvent;

    private List<string> hasDownLoadList = new List<string>();

    public void SartDown()
    {
        StartCoroutine(DownLoadGameObjectNew(downloadLists));
    }

    public void NewSartDown()
    {
        StartCoroutine(DownLoadGameObjectNew(downloadLists));
    }

    IEnumerator DownLoadGameObjectNew(List<string> needDownLists)
    {
        // Cleared at the start of each run, so the final count compares only this run's successes.
        hasDownLoadList.Clear();
        for (int i = 0; i < needDownLists.Count; i++)
        {
            string[] pathParts = needDownLists[i].Split('/');
            string[] nameParts = pathParts[pathParts.Length - 1].Split('.');
            string nameWithoutExtra = nameParts[0];

            WWW bundleCash = new WWW(needDownLists[i]);
            yield return bundleCash;

            if (bundleCash.isDone)
            {
                if (!string.IsNullOrEmpty(bundleCash.error) || bundleCash.bytesDownloaded == 0)
                {
                    downLoadAllAsseteCompeleteEvent?.Invoke(false);
                }
                else
                {
                    // versionInfoMd5 is kept as raw bytes in the pool instead of being written to
                    // disk. Every other file is written as name.txt under textLocalPath before its
                    // text is pooled.
                    if (nameWithoutExtra != "versionInfoMd5")
                    {
                        yield return ReadWriteSupport.WriteTextToNativeAsync(ReadWriteSupport.textLocalPath,
                            nameWithoutExtra + ".txt", bundleCash.bytes);
                    }
                    else
                    {
                        AssetBundelPool.AddBytesWithName("versionInfoMd5", bundleCash.bytes);
                    }

                    string text = bundleCash.text;
                    AssetBundelPool.AddTxtFileWithName(nameWithoutExtra, text);
                    hasDownLoadList.Add(needDownLists[i]);
                }
            }
        }

        if (needDownLists.Count == hasDownLoadList.Count && downLoadAllAsseteCompeleteEvent != null)
        {
            downLoadAllAsseteCompeleteEvent(true);
        }
    }
}
