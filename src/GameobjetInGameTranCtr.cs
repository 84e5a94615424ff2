/*
 * On Awake, this places and rotates a weapon child transform according to whether the active scene
 * is SC_Game and whether Player.IS_IN_RESULT is set. Each rotation or position write is gated by
 * its own flag, so an unchecked flag keeps the transform's existing value. It then toggles the
 * InHomeHide and InGameHide objects to match the scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class GameobjetInGameTranCtr : MonoBehaviour
{

    [SerializeField]
    private bool CtrRotInGame = true;
    [SerializeField]
    private bool CtrPosInGame = true;
    [SerializeField]
    private bool CtrRotInHome = true;
    [SerializeField]
    private bool CtrPosInHome = true;

    [SerializeField]
    private bool CtrRotInJieSuan = true;
    [SerializeField]
    private bool CtrPosInJieSuan = true;



    [SerializeField]
    private Vector3 RotationInGame;
    [SerializeField]
    private Vector3 PosInGame;

    [SerializeField]
    private Vector3 RotationInHome;
    [SerializeField]
    private Vector3 PosInHome;

    [SerializeField]
    private Vector3 RotationInResult;
    [SerializeField]
    private Vector3 PosInResult;


    [SerializeField]
    private GameObject InGameHide;

    [SerializeField]
    private GameObject InHomeHide;

    [SerializeField]
    private Transform WeaponChild;

    private void Awake()
    {
        // The first child is the fallback, so with no field set and no children GetChild(0)
        // throws.
        if (WeaponChild == null)
        {
            WeaponChild = transform.GetChild(0);
        }
        if (SceneManager.GetActiveScene().name == "SC_Game")
        {
            if (CtrRotInGame)
            {
                WeaponChild.localEulerAngles = RotationInGame;
            }
            if (CtrPosInGame)
            {
                WeaponChild.localPosition = PosInGame;
            }
          
            // Result values are written after the game values, so they override them when both
            // flags are on. If a JieSuan flag is off, the game value stays.
            if (Player.IS_IN_RESULT)
            {
                if (CtrRotInJieSuan)
                {
                    WeaponChild.localEulerAngles = RotationInResult;
                }
                if (CtrPosInJieSuan)
                {
                    WeaponChild.localPosition = PosInResult;
                }
            }
            // Passing false deactivates InHomeHide and activates InGameHide in the game scene.
            // Passing true does the reverse in any other scene.
            HideinGameOrHome(false);
        }
        else
        {
            if (CtrRotInHome)
            {
                WeaponChild.localEulerAngles = RotationInHome;
            }
            if (CtrPosInHome)
            {
                WeaponChild.localPosition = PosInHome;
            }
            HideinGameOrHome(true);
        }

    }

    private void HideinGameOrHome(bool Hide)
    {
        // Both objects must be assigned; if either is null, neither is changed.
        if (InHomeHide != null && InGameHide != null)
        {
            InHomeHide.SetActive(Hide);
            InGameHide.SetActive(!Hide);
        }

    }

}
