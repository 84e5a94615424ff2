/*
 * Runs a hundred-million-step summing loop inside Start, blocking that frame until it completes.
 */
using UnityEngine;

/// <summary>
/// 异步测试预加载对象
/// </summary>

public class AsynTestLoadedObject : MonoBehaviour 
{
    // Use this for initialization
    void Start ()
    {
        int a = 0;
        for (int i = 0; i < 100000000; i++)
        {
            a += i;
            // Logs ten times, at i = 0, 10000000, up to 90000000.
            if (i % 10000000 == 0)
            {
                Debug.Log("a : " + a + " i = " + i);
            }
        }
    }
}
