/*
 * Controls how one list button looks. The chosen and not-chosen objects are toggled as a pair,
 * while the red point and the guide marker are shown on their own.
 */
using BrireRel;
using UnityEngine;

public class ShanZhiSingleListButton : MonoBehaviour
{
    [SerializeField]
    private GameObject gobjOnChoose;

    [SerializeField]
    private GameObject gobjNotChoose;

    [SerializeField]
    private GameObject RedPoint;

    [SerializeField]
    private GameObject GobjGuide;

    public void SetOnChoose(bool onChoose)
    {
        // After this call exactly one of the two state objects is active.
        gobjOnChoose.SetActive(onChoose);
        gobjNotChoose.SetActive(!onChoose);
    }

    public void ShowRedPoint(bool show)
    {
        RedPoint.SetActiveEx(show);
    }

    public void ShowGobjGuide(bool show)
    {
        GobjGuide.SetActiveEx(show);
    }
}
