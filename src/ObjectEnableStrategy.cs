/*
 * Reports every object as needing to be enabled, whatever name is passed in.
 */
using System.Collections.Generic;
using UnityEngine;

public class ObjectEnableStrategy : IObjectEnableStrategy
{
    private IList<string> isNeedCreateList;

    private string isNeedCreateName = "Nullaaa";

    public bool GetIsNeedEnable(string objName)
    {
        return true;
    }
}
