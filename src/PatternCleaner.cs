/*
 * Builds stripped copies of every ObstacleSorter hierarchy in the scene under a new root. Start
 * gives each sorter a namesake holding a fresh ObstacleSorter and fills it with cleaned copies of
 * the original's children. CleanObject keeps only name, tag and local transform, recursing into
 * children only for objects tagged composite, so other components and non-composite children are
 * dropped.
 */
using UnityEngine;

public class PatternCleaner : MonoBehaviour
{
    GameObject CleanObject(GameObject obj)
    {
        GameObject cleanedUp = new GameObject(obj.name);
        cleanedUp.transform.localPosition = obj.transform.localPosition;
        cleanedUp.transform.localRotation = obj.transform.localRotation;
        cleanedUp.transform.localScale = obj.transform.localScale;
        cleanedUp.tag = obj.tag;

        if (obj.tag == "composite")
        {
            for (int i = 0; i < obj.transform.childCount; i++)
            {
                GameObject subObj = CleanObject(obj.transform.GetChild(i).gameObject);
                // Local values are reapplied next because assigning parent keeps the world pose.
                subObj.transform.parent = cleanedUp.transform;
                subObj.transform.localPosition = obj.transform.GetChild(i).localPosition;
                subObj.transform.localRotation = obj.transform.GetChild(i).localRotation;
                subObj.transform.localScale = obj.transform.GetChild(i).localScale;
            }
        }

        return cleanedUp;
    }

    void Start()
    {
        GameObject catalog = new GameObject("cleaned objs");
        foreach(ObstacleSorter obj in FindObjectsOfType<ObstacleSorter>())
        {
            GameObject sorter = new GameObject(obj.gameObject.name);
            sorter.transform.parent = catalog.transform;
            // The new ObstacleSorter has default settings; no field values are copied.
            sorter.AddComponent<ObstacleSorter>();
            for(int i = 0; i < obj.transform.childCount; i++)
            {
                GameObject cleanedUpObj = CleanObject(obj.transform.GetChild(i).gameObject);
                cleanedUpObj.transform.parent = sorter.transform;
            }
        }
    }
}
