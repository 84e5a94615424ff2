/*
 * Lays out server buttons in two columns, one per server name in GameLanguageIP.ServNameList,
 * which is copied into SvNames on the first call only. Missing buttons are requested from the
 * "UI/ServerBtn" prefab and parented under the list. Each child is then positioned, renamed,
 * activated and initialised with its localized name, a flag for the player's saved country, and
 * the warning callback.
 */
using System;
using UnityEngine;

public class ServerListController : MonoBehaviour
{
    [SerializeField] private GameObject ServerListParent;
    private float FirstRowY = 12;
    private float EveryRowHigh = 58.9f;
    private string[] SvNames;

    public void CreateServerBtnList(Action<string, string, Action, string> ShowWarningCallBack)
    {
        if (SvNames == null)
        {
            SvNames = GameLanguageIP.ServNameList;
        }
        if (ServerListParent.transform.childCount < SvNames.Length)
        {
            int TempNumber = SvNames.Length - ServerListParent.transform.childCount;
            for (int i = 0; i < TempNumber; i++)
            {
                AddButton();
            }
        }
        string TempName;
        bool isCurrent=false;
        for (int i = 0; i < ServerListParent.transform.childCount; i++)
        {
            isCurrent = false;
            // The display name is localized from the key "SERVERNAME_" followed by the server
            // name.
            TempName = JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService()
                .GetLanguage("SERVERNAME_"+SvNames[i]);
            switch (i % 2)
            {
                case 0:
                    // Even indices form the left column at x = -110 and odd ones the right column
                    // at x = 110, sharing row i/2. For example, i = 3 lands at (110, 12 - 58.9 =
                    // -46.9).
                    ServerListParent.transform.GetChild(i).transform.localPosition = new Vector3(-110, FirstRowY - EveryRowHigh * (i / 2), 0);
                    break;
                case 1:
                    ServerListParent.transform.GetChild(i).transform.localPosition = new Vector3(110, FirstRowY - EveryRowHigh * ((i - 1) / 2),0);
                    break;
            }
            ServerListParent.transform.GetChild(i).gameObject.name = SvNames[i];
            ServerListParent.transform.GetChild(i).gameObject.SetActive(true);
            // Marks the server matching the player's own country setting as current.
            if (SvNames[i] == GameGate.GetCountryInPlayerSelfSet())
            {
                isCurrent = true;
            }
            ServerListParent.transform.GetChild(i).GetComponent<ServerItemController>().IniteBtn(SvNames[i], TempName, isCurrent, ShowWarningCallBack);
        }
    }
    
    private void AddButton()
    {
        ResourceManager.LoadPrefab("UI/ServerBtn", (LanguageBtn) =>
        {
            // The loaded button is placed at the parent's origin with unit scale and no rotation;
            // its final position is set in CreateServerBtnList.
            LanguageBtn.transform.parent = ServerListParent.transform;
            LanguageBtn.transform.localScale = Vector3.one;
            LanguageBtn.transform.localPosition = Vector3.zero;
            LanguageBtn.transform.localEulerAngles = Vector3.zero;
        }, null);
    }
}
