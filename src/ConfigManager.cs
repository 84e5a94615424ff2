/*
 * Holds a serialized atlas object and sprite name, both hidden in the inspector.
 */
using UnityEngine;

public class ConfigManager : MonoBehaviour
{
    [HideInInspector]
    [SerializeField]
    private Object mAtlas;

    [HideInInspector]
    [SerializeField]
    private string mSpriteName;
}
