/*
 * Plays the default clip of another object's Animation component when the object named
 * PlayerNoumenon enters this object's trigger.
 */
using UnityEngine;

public class AnimationPlayerController : MonoBehaviour {
    public GameObject animationGameObject;
    //动画组件
    private Animation animationInThisGameObject;

    // Use this for initialization
    void Start()
    {
        // Cached once at start, so animationGameObject must be assigned and must carry an
        // Animation component before Start runs.
        animationInThisGameObject = animationGameObject.GetComponent<Animation>();
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.name == "PlayerNoumenon")
        {

            animationInThisGameObject.Play();
          
        }
    }
}
