/*
 * Shows the fourth child (index 3) when the rank-show notification arrives and hides it on
 * rank-hide.
 */
using UnityEngine;

public class PropertyControler : MonoBehaviour {
    // Use this for initialization
    void Start()
    {
        NotificationCenter.DefaultCenter.AddObserver(this, NotificationConstant.UI_RANK_SHOW);
        NotificationCenter.DefaultCenter.AddObserver(this, NotificationConstant.UI_RANK_HIDE);
    }
    void RankShow() {
        // GetChild(3) needs at least four children under this transform, or the call throws.
        transform.GetChild(3).gameObject.SetActive(true);
    }
    void RankHide()
    {
        transform.GetChild(3).gameObject.SetActive(false);
    }
}
