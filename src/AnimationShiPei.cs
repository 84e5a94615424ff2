/*
 * When the component is enabled, it waits until the end of the frame. Then, for each serialized
 * entry, it writes the current local Y of the entry's transform into the clip's m_LocalPosition.y
 * curve at that entry's frame, through AnimationCurveTool. The other three classes nest as
 * animation, curves and keys.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


[Serializable]
public class TempAnimationCurveKeyShiPeiData
{
    public AnimationClip NeedContralClip;
    public int frameIndex;
    public Transform TargetTran;
}
public class AnimationShiPeiData
{
    public Animation NeedContralAnimation;
    public List<AnimationCurveShiPeiData> ListCurAnimationCurveShiPeiData;

}

public class AnimationCurveShiPeiData
{

    public string AnimationCurveParmName;
    public List<AnimationCurveKeyShiPeiData> ListCurShiPeiCurveKeyDatas;
}

public class AnimationCurveKeyShiPeiData
{
    public int frameIndex;
    public float TargetValue;
}


public class AnimationShiPei : MonoBehaviour
{
    /// <summary>
    /// This is the curve property whose keyframes get overwritten: the local Y position.
    /// </summary>
    const string CONTRAL_PROPERTYNAME = "m_LocalPosition.y";
    [SerializeField, HideInInspector]
    private List<TempAnimationCurveKeyShiPeiData> animationCurveKeyShiPeiDataList = null;

    private void OnEnable()
	{
        // The coroutine is started by its name string, so this text must match the method name
        // exactly.
        StartCoroutine("ReadShareTexture");
    }

    private IEnumerator ReadShareTexture()
    {
        // Waiting here means the localPosition read below reflects any changes made during this
        // frame's updates.
        yield return new WaitForEndOfFrame();
        for (int i = 0; i < animationCurveKeyShiPeiDataList.Count; i++)
        {
            TempAnimationCurveKeyShiPeiData curData = animationCurveKeyShiPeiDataList[i];
            // frameIndex is passed minus one, so an entry with frameIndex 1 addresses keyframe
            // index 0.
            AnimationCurveTool.ChangeAnimationCurveKeyframeValue(curData.NeedContralClip, CONTRAL_PROPERTYNAME, curData.frameIndex - 1, curData.TargetTran.localPosition.y);
        }
    }
}
