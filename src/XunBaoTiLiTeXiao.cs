/*
 * Effect component that writes a given stamina change string into its label.
 */
using UnityEngine;
using BrireRel;
using DG.Tweening;

public class XunBaoTiLiTeXiao : MonoBehaviour
{
    [SerializeField]
    private UILabel labTiLiOff;

    public void ShowTiLiTeXiao(string off)
    {
        labTiLiOff.SetTextEx(off);
    }
}
