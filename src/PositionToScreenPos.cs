/*
 * Every frame, places ChangeTarget where YuanTarget appears on screen: the main camera projects
 * YuanTarget to screen space, TargCamera maps that point back to world, and ChangeTarget keeps its
 * own z.
 */
using UnityEngine;

public class PositionToScreenPos : MonoBehaviour
{
    [SerializeField]
    private GameObject ChangeTarget;
	[SerializeField]
	private GameObject YuanTarget;
	[SerializeField]
	private Camera TargCamera;
	private Camera MainCamara;	
	private Vector3 ScreenPos;
	private Vector3 RealWorldPos;

	void Awake()
	{
		MainCamara = Camera.main;
	}

	void Update()
	{
		ScreenPos=MainCamara.WorldToScreenPoint(YuanTarget.transform.position);
		ScreenPos.z=0;
		RealWorldPos=TargCamera.ScreenToWorldPoint(ScreenPos);
		ChangeTarget.transform.position=new Vector3(RealWorldPos.x,RealWorldPos.y,ChangeTarget.transform.position.z);
	}
}
