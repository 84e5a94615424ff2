/*
 * Start is empty, so this component adds no behaviour of its own.
 */
using UnityEngine;

public class ClearChild : MonoBehaviour
{
    private void Start()
    {
    }
}
