/*
 * Coins look for this component on trigger entry and pass their data to OnGetCoint.
 */
using UnityEngine;

public class MarioGuaJiRole : MonoBehaviour
{
    public void OnGetCoint(MarioGuaJiCoinData coinData)
    {

    }

}
