/*
 * Hands out a fixed array of cell models one at a time; N only grows, so callers check IsEmpty
 * before calling GetItem.
 */
using BrireRel;
using UnityEngine;


public class SSQDItemList : MonoBehaviour
{
    [SerializeField] private SSQDItemModel[] itemList;
    private int N = 0;

    public SSQDItemModel GetItem()
    {
        return itemList[N++];
    }

    public bool IsEmpty()
    {
        return N >= itemList.Length;
    }
}
