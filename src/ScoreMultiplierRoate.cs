/*
 * Spins the object about Z at speed degrees per second.
 */
using UnityEngine;

/// <summary>
/// 无尽茧界面大背景发光圈
/// </summary>
public class ScoreMultiplierRoate : MonoBehaviour {
    public float speed = 20;
    void Update () {
        transform.localEulerAngles -= new Vector3(0, 0, speed * Time.deltaTime);
	}
}
