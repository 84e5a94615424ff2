/*
 * Shows or hides one serialized object on request.
 */
using BrireRel;
using UnityEngine;

public class RankCardControl : MonoBehaviour
{
    [SerializeField] private GameObject gobjYaAn;

    public void ShowGobjYaAn(bool show)
    {
        gobjYaAn.SetActive(show);
    }
}
