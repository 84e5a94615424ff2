/*
 * Only exposes a monster reference for code to assign, hidden from the Inspector; it declares no
 * methods.
 */
using UnityEngine;

public class DestroyMonsterLifeBar : MonoBehaviour {
    private Player playerScript;

    [HideInInspector]
    public GameObject monster;
}
