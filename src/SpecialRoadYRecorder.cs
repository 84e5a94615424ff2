using UnityEngine;
using BrireRel;

public class SpecialRoadYRecorder : PathAwareObject
{
	/// <summary>
	/// Returns the y of the inherited born local position, not the current transform.
	/// </summary>
	public float GetLocalY()
	{
		return bornLocalPosition.y;
	}

	public override void ResetDatas ()
	{
		foreach(SpecialRoadPath tempPath in  transform.GetComponentsInChildren<SpecialRoadPath>())
		{
			tempPath.ResetData ();
		}

		if(transform.GetComponent<ShowFeverObject>()!=null)
		{ 
			transform.GetComponent<ShowFeverObject> ().ShowMesh ();
		}

		// Only objects named exactly "CheckPoint" advance the checkpoint index and record their
		// world z.
		if (gameObject.name == "CheckPoint") {
			if (!isGuideCheck) {
				Player.sharedPlayer ().ingamedatamanager.SetCurrentCheckPointIndex ();
				Player.sharedPlayer ().ingamedatamanager.SetCurrentCheckPointZ(transform.position.z);
			}
		}

		if (GetComponent<MyPlayAnimatorWithTrigger>()!=null)
		{
			GetComponent<MyPlayAnimatorWithTrigger>().ResetDatas();
		}
	}

	/// <summary>
	/// When true, a CheckPoint reset skips advancing and recording the checkpoint.
	/// </summary>
	public bool isGuideCheck = false;
}
