/*
 * Declares an empty class that adds nothing to its ViewBase base.
 */
using UnityEngine;
using BrireRel;

public class MainCameraChange : ViewBase
{

}
