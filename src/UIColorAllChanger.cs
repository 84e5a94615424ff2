/*
 * Empty MonoBehaviour; as shown, it adds no behaviour to the object it is attached to.
 */
using UnityEngine;

public class UIColorAllChanger : MonoBehaviour
{
}
