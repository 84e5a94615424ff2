/*
 * MonoBehaviour with no fields or callbacks, so attaching it adds nothing.
 */
using UnityEngine;

public class randomtest : MonoBehaviour
{
}
