/*
 * Exposes two animation curves and a down flag to the Inspector and defines no methods.
 */
using UnityEngine;


public class LittleCameXiePo : MonoBehaviour
{
	[SerializeField] AnimationCurve CameInChange;
	[SerializeField] AnimationCurve CameOutChange;
	[SerializeField] bool isDown = false;

}
