/*
 * Component holding one public float, roadLength, set on the component.
 */
using UnityEngine;

public class RoadProperty : MonoBehaviour
{
    
    
    public float roadLength; 
}
