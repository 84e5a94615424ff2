/*
 * Shows a supplied remaining-times string on one serialized label.
 */
using UnityEngine;

public class JinxEventTimeUpWindowsController : MonoBehaviour
{
    [SerializeField] private UILabel _labeleftTimes;

    public void SetLefTimes(string leftTimes)
    {
        _labeleftTimes.text = leftTimes;
    }
}
