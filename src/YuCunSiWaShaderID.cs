/*
 * Exposes an inspector-set integer index through a read-only getter.
 */
using UnityEngine;

public class YuCunSiWaShaderID : MonoBehaviour
{
    [SerializeField]
    private int SiWaShaderIndex;

    public int GetSiWaShaderIndex()
    {
        return SiWaShaderIndex;
    }
}
