/*
 * Declares a MonoBehaviour component whose Awake method does nothing.
 */
using UnityEngine;

public class KvButton : MonoBehaviour
{
    private void Awake()
    {
    }
}
