/*
 * Spawns a score effect prefab under a parent with the given placement and hands it to a callback.
 * PlayAnimation then waits for the animation to finish, runs a callback and destroys the object.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ScoreMulController : MonoBehaviour
{

    [SerializeField]
    Animator _animation;
    public static void BuildController(Transform parent, Vector3 localPosition, Vector3 localScale, Vector3 eulerAngles, System.Action<ScoreMulController> onComplete)
    {
        parent.AddChildEx<ScoreMulController>("PrimitiveObjects/particles/scoreMul_xiaoshi", (smileobj) =>
        {
            smileobj.transform.localPosition = localPosition;
            smileobj.transform.localScale = localScale;
            // Unlike the local position and scale above, this sets the world rotation.
            smileobj.transform.eulerAngles = eulerAngles;
            onComplete?.Invoke(smileobj);
        });
    }

    public void PlayAnimation(System.Action CB)
    {
        StartCoroutine(WaitForAnimation(CB));
    }

    IEnumerator WaitForAnimation(System.Action CB)
    {
        while (true)
        {
            // Checked once per frame. normalizedTime reaches 1 when the current layer-0 state
            // completes one pass, and the callback runs before Destroy.
            if(1f <= _animation.GetCurrentAnimatorStateInfo(0).normalizedTime)
            {
                CB();
                Destroy(this.gameObject);
                yield break;
            }
            yield return null;
        }
        
    }
    
}
