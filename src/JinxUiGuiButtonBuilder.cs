/*
 * Adds the DaBaoAutoTest component to this object when it wakes.
 */
using UnityEngine;
using UnityEngine.UI;

public class JinxUiGuiButtonBuilder : MonoBehaviour
{
    void Awake()
    { 
        //自动化测试引用  公用
        gameObject.AddComponent<DaBaoAutoTest>(); 
    }

    private void Update()
    {
    }
}
