/*
 * Opens and closes one popup GameObject.
 */
using BrireRel;
using UnityEngine;

public class EventTryClothes : MonoBehaviour
{
    [SerializeField]
    private GameObject gobjWin;

    [SerializeField]
    private GameObject gobjButton;

    [SerializeField]
    private UILabel labTime;

    public void ShowEventTryWindow()
    { 
        // Turning the popup off first forces a fresh OnEnable even when it is already open.
        gobjWin.SetActive(false);
        gobjWin.SetActive(true);
    }

    private void CONFIRM()
    { 
        gobjWin.SetActive(false);
    }
}
