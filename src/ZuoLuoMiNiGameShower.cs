/*
 * Switches two groups of objects in opposite directions. SetCurState(true) activates every Mini
 * entry and deactivates every App entry, false does the reverse, and a null list is skipped.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using UnityEngine;
using UnityEngine.UI;

public class ZuoLuoMiNiGameShower : MonoBehaviour
{
    [SerializeField] List<GameObject> Mini;
    [SerializeField] List<GameObject> App;


    public void SetCurState(bool isInList)
    {
        if (Mini != null)
        {
            for (int i = 0; i < Mini.Count; i++)
            {
                Mini[i].SetActive(isInList);
            }
        }
        if (App != null)
        {
            for (int i = 0; i < App.Count; i++)
            {
                App[i].SetActive(!isInList);
            }
        }
    }



}
