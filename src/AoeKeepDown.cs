using UnityEngine;

public class AoeKeepDown : MonoBehaviour {
	//数据来源
	[HideInInspector]
	public float positionY;

	// Update is called once per frame
	void Update ()
    {
        Player.UpdateAoeKeepDown(transform);
	}
}
