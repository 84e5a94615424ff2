/*
 * Holds one boss-mode flag behind a plain read-write property.
 */
using DG.Tweening;
using UnityEngine;

public class BossModeManager : MonoBehaviour
{
    private bool _isBossMode;

    public bool isBossMode
    {
        get { return _isBossMode; }
        set { _isBossMode = value; }
    }
}
