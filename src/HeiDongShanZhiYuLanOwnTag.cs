/*
 * Shows gobjOwn when isOwn is true and gobjNotOwn otherwise, so exactly one marker is visible.
 */
using UnityEngine;

public class HeiDongShanZhiYuLanOwnTag : MonoBehaviour
{ 
    [SerializeField] private GameObject gobjOwn;
    [SerializeField] private GameObject gobjNotOwn;

    public void SetOwnTag(bool isOwn)
    {
        gobjOwn.SetActive(isOwn);
        gobjNotOwn.SetActive(!isOwn);
    }
}
