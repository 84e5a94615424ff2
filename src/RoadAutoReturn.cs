/*
 * Registers for the road-return notification and returns its road to the pool once the started
 * player is more than 150 past it in z and less than 2000 from it in x.
 */
using UnityEngine;

public class RoadAutoReturn : MonoBehaviour {
	
	
	void Start()
	{
		NotificationCenter.DefaultCenter.AddObserver(
			this,JinXNotificationConstant.JINX_ROAD_RETURN		
		);
	}
	
	public void AutoReturnRoad()
	{
		if ( Player.sharedPlayer() == null )
		{
			return ;
		}
		
		if (gameObject.activeSelf == true && Player.sharedPlayer().isStarted == true
		    && Player.sharedPlayer().transform.position.z - gameObject.transform.position.z > 150
		    && Mathf.Abs(Player.sharedPlayer().transform.position.x - gameObject.transform.position.x) <2000)
		{
			ObjectPool.DefaultObjectPool.returnObjectToPool(gameObject);
		}
	}
}
