/*
 * On start, shows the player's default character model under a nested child transform.
 */
using UnityEngine;


public class SelectCharacter : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {
        int characterID = JinxServiceFactory.SharedJinxServiceFactory().GetJinxPlayerService().GetDefaultCharacterID();
        // Needs a fourth child that has at least one child of its own.
        ExPub4GameObject.ShowModel(transform.GetChild(3).GetChild(0), characterID, false);

    }

}
