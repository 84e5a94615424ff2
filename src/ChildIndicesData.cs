/*
 * Holds one integer index, the element type of LevelData's child index list.
 */
using UnityEngine;

public class ChildIndicesData
{
    public int index;
}
