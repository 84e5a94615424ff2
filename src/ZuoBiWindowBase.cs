/*
 * Base for windows that toggle a single view object: subclasses open and close it through
 * SetZuoBiWindowState, and ConnectUs opens an external web page.
 */
using BrireRel;
using UnityEngine;

public class ZuoBiWindowBase : MonoBehaviour
{
    [SerializeField] GameObject GobjZuoBiView;

    protected void SetZuoBiWindowState(bool isShow)
    {
        GobjZuoBiView.SetActiveEx(isShow);
    }

    void ConnectUs()
    {
        Application.OpenURL("https://www.facebook.com/ExampleGamePage");
    }
}
