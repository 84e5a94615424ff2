/*
 * Sets the popup label's text, then deactivates and reactivates the object so its enable handlers
 * rerun.
 */
using UnityEngine;

public class LoadingSimpleWin : MonoBehaviour
{
    [SerializeField] private UILabel LabSimplePopInfo;

    public void ShowSimplePop(string info)
    {
        gameObject.SetActive(false);
        LabSimplePopInfo.text = info;
        gameObject.SetActive(true);
    }
}
