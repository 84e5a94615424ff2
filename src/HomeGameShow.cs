/*
 * On Awake, this activates InGameHide in the SC_Game scene and InHomeHide in any other scene, and
 * hides ShowInRest. When Player.IS_IN_RESULT is set and ShowInRest is assigned, only ShowInRest
 * stays visible.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class HomeGameShow : MonoBehaviour
{
    [SerializeField]
    private GameObject InGameHide;

    [SerializeField]
    private GameObject InHomeHide;

    [SerializeField]
    private GameObject ShowInRest;

    private void Awake()
    {

        if (SceneManager.GetActiveScene().name == "SC_Game")
        {
            HideinGameOrHome(false);
        }
        else
        {
            HideinGameOrHome(true);
        }
        // This runs after the scene toggle, so it overrides it.
        if (Player.IS_IN_RESULT && ShowInRest != null)
        {
            ShowInRest.SetActive(true);
            InGameHide.SetActive(false);
            InHomeHide.SetActive(false);
        }
    }

    private void HideinGameOrHome(bool Hide)
    {
        if (InHomeHide != null && InGameHide != null)
        {
            InHomeHide.SetActive(Hide);
            InGameHide.SetActive(!Hide);
            // ShowInRest is hidden only when both other objects are assigned.
            if (ShowInRest != null)
            {
                ShowInRest.SetActive(false);
            }
        }

    }



}
