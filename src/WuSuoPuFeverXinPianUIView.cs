/*
 * Controls a list of XinPian views addressed by slot index. SetCurFeverMultiple shows the slots
 * below feverMultiple and hides the rest; e.g. 3 shows slots 0-2, and 0 or less hides all.
 */
using System.Collections.Generic;
using UnityEngine;

public class WuSuoPuFeverXinPianUIView : MonoBehaviour
{
    [SerializeField]
    private List<WuSuoPuXinPianUIView> coinList;

    public void SetCurFeverMultiple(int feverMultiple)
    {
        for (int i = 0; i < coinList.Count; i++)
        {
            ShowXinPian(i, i < feverMultiple);
        }
    }

    public void SetXinPianState(int index, WuSuoPuXinPianType state)
    {
        coinList[index].SetXinPianState(state);
    }

    public void ShowXinPian(int index, bool show)
    {
        coinList[index].gameObject.SetActive(show);
    }
}
