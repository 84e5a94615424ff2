/*
 * Component holding one tunable float, 0.5 by default, for other code to read.
 */
using UnityEngine;

public class RandomTheifMonster : MonoBehaviour
{

    public float coinMonsterRadom = 0.5f;
   
}
