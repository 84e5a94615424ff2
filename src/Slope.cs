/*
 * Slope trigger that sets its parent SlopeResetter's hasEntered flag when the player body enters.
 * It also exposes tuning values as public fields: height offset, slope ratio, and whether to fall
 * on a left or right turn.
 */
using UnityEngine;

public class Slope : MonoBehaviour
{

    private SlopeResetter resetter;
    public float heightOffset = 5.3f;
    public float slopeUpRatio = 1.0f;

    public bool shouldFallUponLeftRightTurn = true;

    private void Awake()
    {
        // The resetter comes from the direct parent, so this slope must sit under a SlopeResetter.
        resetter = transform.parent.gameObject.GetComponent<SlopeResetter>();
        
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.name == "PlayerNoumenon")
        {
            // The two checks together always leave hasEntered true after a player entry: a true
            // flag is cleared and then set again.
            if (resetter.hasEntered)
            {
                resetter.hasEntered = false;
            }
        }

        if(other.gameObject.name == "PlayerNoumenon")
        {
            if (!resetter.hasEntered)
            {
                resetter.hasEntered = true;
            }
        }
    }

}
