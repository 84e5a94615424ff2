/*
 * Shows or hides the first child on the sea enter and exit notifications, with isAboveSea
 * inverting which event shows it.
 */
using UnityEngine;

public class SkyboxController : MonoBehaviour
{
    public bool isAboveSea = false;

    // Use this for initialization
    void Start()
    {
        NotificationCenter.DefaultCenter.AddObserver(this, NotificationConstant.INGAME_ENTER_SEA, null);
        NotificationCenter.DefaultCenter.AddObserver(this, NotificationConstant.INGAME_EXIT_SEA, null);
    }

    public void EnterSea()
    {
        // With isAboveSea false, entering the sea shows the child and exiting hides it.
        transform.GetChild(0).gameObject.SetActive(!isAboveSea);
    }

    public void ExitSea()
    {
        transform.GetChild(0).gameObject.SetActive(isAboveSea);
    }
}
