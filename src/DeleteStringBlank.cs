/*
 * Extension that returns a new array holding the trimmed, non-blank entries of a string array, in
 * their original order.
 */
using System.Collections.Generic;
using UnityEngine;

public static class DeleteStringBlank {


    public static string[] DeleteBlank(this string[] array)
    {
        List<string> arrayList = new List<string>();
        for (int i = 0; i < array.Length; ++i)
        {
            if (array[i].Trim().Length != 0)
            {
                arrayList.Add(array[i].Trim());
            }
        }
        array = arrayList.ToArray();
        return array;
    }
   
}
