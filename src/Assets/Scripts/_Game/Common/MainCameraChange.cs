using UnityEngine;

public class MainCameraChange : ViewBase
{

}
