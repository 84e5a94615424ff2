/*
 * Registers this object for the QUASAVIK light notification at Start; JinxPlayQUASAVIKLight
 * switches on its Animator.
 */
using UnityEngine;

public class QUASAVIKLightController : MonoBehaviour
{
    private void Start()
    {
        NotificationCenter.DefaultCenter.AddObserver(this, JinXNotificationConstant.JINX_PLAY_QUASAVIK_LIGHT);
    }
    
    public void JinxPlayQUASAVIKLight()
    {
        gameObject.GetComponent<Animator>().enabled = true;
    }
}
