/*
 * Pattern selector whose normal pattern is null; on Awake it registers for pattern-change
 * notifications.
 */
using UnityEngine;

public class SideviewSelector : PatternSelector
{
    protected override string GetNormalPattern() => null;

    private void Awake()
    {
        NotificationCenter.DefaultCenter.AddObserver(this, NotificationConstant.INGAME_ON_PATTERN_CHANGE);
    } 

}
