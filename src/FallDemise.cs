/*
 * Puts its object on layer 20 at start; entering the trigger does nothing.
 */
using UnityEngine;

public class FallDemise : MonoBehaviour
{

	void Start ()
	{
		gameObject.layer = 20;
	}
	
	void OnTriggerEnter (Collider other)
	{
		
	}


   
}
