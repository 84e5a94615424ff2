/*
 * Role-count skill view that shows exactly one icon from a list, chosen by index.
 */
using System.Collections.Generic;
using UnityEngine;

public class WSPRoleCountJiNengItemUIView : WSPJiNengItemUIViewBase
{
    [SerializeField] private List<GameObject> gobjIcons;
    public void ShowIcon(int index)
    {
        // An index outside the list, such as -1, leaves every icon hidden.
        for (int i = 0; i < gobjIcons.Count; i++)
        {
            gobjIcons[i].SetActive(i == index);
        }
    }
}
