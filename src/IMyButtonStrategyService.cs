/*
 * Declares guide checks on a clicked GameObject, a step advance and an effect at a Vector3
 * position.
 */
using UnityEngine;

public interface IMyButtonStrategyService
{
    bool GuideCheckIsTrue(GameObject obj);
    bool GuideSpecialCheckisFail(GameObject obj);

    void PostGotoNextGuidStep();
    void ShowClicleEffect(Vector3 postion);

}
