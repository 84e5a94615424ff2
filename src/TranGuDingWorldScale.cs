/*
 * Keeps an object at a recorded world scale. IniteStartWorldScale records the current world scale
 * as local scale times the parent's world scale. ChangePos later sets localScale so that it times
 * the parent's current world scale gives the recorded value again. ChangePos does nothing until
 * the recording has run, and both methods need a parent.
 */
using UnityEngine;

public class TranGuDingWorldScale : MonoBehaviour
{
    private Vector3? startWorldScale;
    //赋值初始缩放值为当前世界缩放
    public void IniteStartWorldScale()
    {
        //获取当前世界缩放
        var localScale = this.transform.localScale;
        var parentWorldScale = this.transform.parent.lossyScale;
        startWorldScale = new Vector3(localScale.x * parentWorldScale.x, localScale.y * parentWorldScale.y,
            localScale.z * parentWorldScale.z);
    }

    public void ChangePos()
    {
        if (startWorldScale.HasValue && this.transform.lossyScale != startWorldScale)
        {
            //缩放差异
            var parentWorldScale = this.transform.parent.lossyScale;
            // Example: a recorded value of 1 and a parent world scale now of 2 give a local scale
            // of 0.5.
            var differenceScale = new Vector3(startWorldScale.Value.x / parentWorldScale.x,
                startWorldScale.Value.y / parentWorldScale.y, startWorldScale.Value.z / parentWorldScale.z);
            //调整缩放
            this.transform.localScale = differenceScale;
            // The scale actually reached becomes the new reference for later comparisons.
            startWorldScale = transform.lossyScale;
        }
    }
}
