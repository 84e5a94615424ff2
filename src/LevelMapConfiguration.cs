/*
 * Contract giving a looping background index and a start speed.
 */
using UnityEngine;
using Newtonsoft.Json.Linq;

public interface LevelMapConfiguration 
{
	int GetLoopBackGroundIdx();
    float GetStartSpeed();
}
