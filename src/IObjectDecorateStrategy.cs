/*
 * Declares decoration of a GameObject from a name and Z value, plus renaming; both return a
 * GameObject.
 */
using UnityEngine;

public interface IObjectDecorateStrategy
{
    GameObject DecorateObject(GameObject obj,string origanalame,float bornZ);
    GameObject SetDecorateObjectName(GameObject obj);
}
