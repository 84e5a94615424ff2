/*
 * Declares an empty MonoBehaviour that has no fields or callbacks.
 */
using UnityEngine;

public class InGameButtonAudio : MonoBehaviour {
}
