/*
 * Shows one of its first two children depending on whether function "s004" is open: child 0 when
 * it is open, child 1 when it is not. The check runs once in Start, and the object needs at least
 * two children.
 */
using UnityEngine;

public class PreGameToolLock : MonoBehaviour
{
    void Start()
    {
        if (!JinxServiceFactory.SharedJinxServiceFactory().GetFunctionOpenService().GetFunctionIsOpen("s004"))
        {
            transform.GetChild(1).gameObject.SetActive(true);
            transform.GetChild(0).gameObject.SetActive(false);

        }
        else
        {
            transform.GetChild(1).gameObject.SetActive(false);
            transform.GetChild(0).gameObject.SetActive(true);
        }
    }

  
}
