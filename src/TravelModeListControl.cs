/*
 * Holds a serialized list of travel-mode buttons. Init initializes each button, and DoShow shows
 * or hides the whole list's GameObject.
 */
using System.Collections.Generic;
using UnityEngine;
using BrireRel;

public class TravelModeListControl: MonoBehaviour
{
    [SerializeField]
    private List<HomeChooseTravelModeBtn> buttons;

    public void Init()
    {
        foreach (var item in buttons)
        {
            item.Initialize();
        }
    }
    
    public void DoShow(bool status)
    {
        gameObject.SetActive(status);
    }
}
