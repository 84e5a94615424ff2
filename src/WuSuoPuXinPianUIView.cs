/*
 * Coin marker that shows the normal or the double object for its type; any other type hides both.
 */
using UnityEngine;

public class WuSuoPuXinPianUIView : MonoBehaviour
{
    [SerializeField]
    private GameObject gobjNormal;
    [SerializeField]
    private GameObject gobjDouble;

    public void SetXinPianState(WuSuoPuXinPianType type)
    {
        gobjNormal.SetActive(type == WuSuoPuXinPianType.Normal);
        gobjDouble.SetActive(type == WuSuoPuXinPianType.Double);
    }
}
