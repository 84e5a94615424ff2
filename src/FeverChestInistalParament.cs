/*
 * Restores a chest to its stored local position and gives both child transforms the same stored
 * local rotation.
 */
using UnityEngine;

public class FeverChestInistalParament : MonoBehaviour
{
    public Vector3 localPosition = Vector3.zero;
    public Vector3 localEulerAngles = Vector3.zero;

    [SerializeField]
    private Transform m_trsfOne;
    [SerializeField]
    private Transform m_trsfTwo;
    /// <summary>
    /// 重置宝箱参数
    /// </summary>
    public void ResetFeverChestParament()
    {
        transform.localPosition = localPosition;

        // Unassigned references fall back to the first and second children, and are cached for
        // later resets; GetChild throws if the chest has too few children.
        if (null == m_trsfOne)
        {
            m_trsfOne = transform.GetChild(0);
        }
        if (null != m_trsfOne)
        {
            m_trsfOne.localEulerAngles = localEulerAngles;
        }

        if (null == m_trsfTwo)
        {
            m_trsfTwo = transform.GetChild(1);
        }
        if (null != m_trsfTwo)
        {
            m_trsfTwo.localEulerAngles = localEulerAngles;
        }
    }
}
