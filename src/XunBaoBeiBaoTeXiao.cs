/*
 * MonoBehaviour that only holds inspector-assigned references to a GameObject and a UILabel.
 */
using BrireRel;
using UnityEngine;

public class XunBaoBeiBaoTeXiao : MonoBehaviour
{
    [SerializeField]
    private GameObject gobjYiChu;
    [SerializeField]
    private UILabel labChangeValue;

    public void OnChangeValue()
    {
    }
}
