/*
 * In the editor, while not playing, each late update rebuilds childIndices as child indices
 * ordered by ascending world z, with the class acting as its own comparer for Array.Sort.
 */
using UnityEngine;
using System.Collections;

[ExecuteInEditMode]
public class ObstacleSorter : MonoBehaviour, IComparer
{
    public int[] childIndices;

    public int Compare(object x, object y)
    {
        int? idx1 = (int)x;
        int? idx2 = (int)y;
        if (!idx1.HasValue || !idx2.HasValue)
        {
            throw new System.ArgumentException("Idx为空");
        }
        Vector3 pos1 = transform.GetChild(idx1.Value).position;
        // Only world z is compared, so children at equal z count as equal.
        return pos1.z.CompareTo(transform.GetChild(idx2.Value).position.z);
    }

    void Awake()
    {
    }

    private void Sort()
    {
        childIndices = new int[transform.childCount];
        for (int i = 0; i < childIndices.Length; i++)
        {
            childIndices[i] = i;
            // Keeps the text before the first '(' and trims it, so "Rock (1)" becomes "Rock".
            transform.GetChild(i).name = transform.GetChild(i).name.Split('(')[0].Trim();
        }
        System.Array.Sort(childIndices, this);
    }

    void LateUpdate()
    {
        if (!Application.isPlaying)
        {
            Sort();
        }
    }
}
