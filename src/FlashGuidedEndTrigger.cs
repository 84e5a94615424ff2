/*
 * When the object named PlayerNoumenon enters this trigger, removes preload level "t006" from the
 * function-open service.
 */
using UnityEngine;

public class FlashGuidedEndTrigger : MonoBehaviour
{

    private void OnTriggerEnter(Collider other)
    {
        string name = other.gameObject.name;
        if (name == "PlayerNoumenon")
        {
            JinxServiceFactory.SharedJinxServiceFactory().GetFunctionOpenService().RemovePreloadLevel("t006");
        }
    }
}
