/*
 * Holds a delay and two distances; all fields default to zero.
 */
using UnityEngine;

public class JumpAfterAttackParam{
    public float delayTime;
    public float distH;
    public float distZ;

    public JumpAfterAttackParam()
    {
        
    }
}
