/*
 * Creates one OpenChestPool on first request, on a new GameObject kept across scene loads, and
 * holds a caller-supplied list of strings. The list is kept by reference, so ClearChestList
 * empties the caller's own list. GetChestList returns null until a list has been set.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class OpenChestPool : MonoBehaviour
{
    private static OpenChestPool openChestPool;
    private static GameObject openChestGameObj;
    private IList<string> needOpenChestList;
    public static OpenChestPool sharedOpenChest()
    {
        // Only the static field is checked, so a pool component added any other way is not
        // returned here.
        if (openChestPool == null)
        {
            openChestGameObj = new GameObject("default chest pool");
            DontDestroyOnLoad(openChestGameObj);

            openChestPool = openChestGameObj.AddComponent<OpenChestPool>();
        }
        return openChestPool;
    }

    public void SetNeedOpenChestList(IList<string> ChestList) { needOpenChestList = ChestList; }

    public void ClearChestList()
    {
        if (needOpenChestList != null)
        {
            needOpenChestList.Clear();
        }
    }

    public IList<string> GetChestList() { return needOpenChestList; }
}
