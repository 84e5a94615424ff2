/*
 * Both callbacks are empty, so the component adds no behavior.
 */
using UnityEngine;

public class InvincibleFlash : MonoBehaviour
{

	void Start ()
	{
		
	}
	
	void Update ()
	{
		
	}
}
