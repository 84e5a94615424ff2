/*
 * Applies a colour carried by a notification to one particle system's start colour. Start resolves
 * the particle system first, falling back to a ParticleSystem on the same GameObject, then
 * registers as an observer.
 */
using UnityEngine;

public class ChangeParticleColor : MonoBehaviour
{
    [SerializeField]
    private ParticleSystem m_particleSystem;

    void Start()
    {
        Init();
        NotificationCenter.DefaultCenter.AddObserver(this, JinXNotificationConstant.Notify_Change_ParticleColor);
    }

    private void Init()
    {
        if (m_particleSystem == null)
        {
            m_particleSystem = gameObject.GetComponent<ParticleSystem>();
        }
    }

    private void NotifyChangeParticleColor(Notification notifyData)
    {
        Color col = (Color)notifyData.data["color"];
        M_ChangeParticleColor(col);
    }

    private void M_ChangeParticleColor(Color _tempColor)
    {
        if (m_particleSystem != null)
        {
            // MainModule is a struct, but assigning through the copy still updates the particle
            // system.
            ParticleSystem.MainModule mm = m_particleSystem.main;
            mm.startColor = _tempColor;
        }
    }
}
