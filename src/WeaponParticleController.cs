/*
 * Each frame, decides whether a particle child of a weapon display is shown. In views recognised
 * by ancestor or parent names, the child is hidden unless position gating is on and its world y
 * lies strictly between bottonline and topline. Elsewhere the child follows the close and show
 * notifications.
 */
using UnityEngine;

public class WeaponParticleController : MonoBehaviour {
	private GameObject targetobj;
	public float topline=3.5f;
	public float bottonline=2.25f;
	private bool isUsePosition;
	private bool notifyControlClose;
	// Use this for initialization
	void Start () {
		NotificationCenter.DefaultCenter.AddObserver(this, JinXNotificationConstant.CLOSE_WEAPON_PARTICLE);
		NotificationCenter.DefaultCenter.AddObserver(this, JinXNotificationConstant.SHOW_WEAPON_PARTICLE);
		notifyControlClose = false;
		// The target is the third child. With two or fewer children, targetobj stays null and
		// Update returns at once.
		if (this.transform.childCount > 2)
		{
		       targetobj = transform.GetChild(2).gameObject;	   
		}
		 
		
		
	}
	
	private void CloseWeaponParticle()
	{
		notifyControlClose = true;
	}
	
	private void ShowWeaponParticle()
	{
		notifyControlClose = false;
	}
	
	// Update is called once per frame
	void Update () {
		
		if(!targetobj)
		{
			return;
		}
		
		// This reads the name four levels up, so that many ancestors must exist or the access
		// throws.
		if(transform.parent.parent.parent.parent.name == "closepage" || transform.parent.parent.parent.parent.name=="openPage"||transform.parent.name=="0_Icon"||transform.parent.name=="1_IconOrModel"
		||	transform.parent.name=="0_IconOrModel")
		{
			if(isUsePosition)
			{
				if(targetobj.transform.position.y < topline && targetobj.transform.position.y>bottonline)
				{
		           	targetobj.SetActive(true);
				}else
				{
					 targetobj.SetActive(false);
				}
			}else
			{
				targetobj.SetActive(false);
			}
		}else
		{
			if(!notifyControlClose)
			{
		       targetobj.SetActive(true);
			}else
			{
				targetobj.SetActive(false);
			}
		}
	   
	}
}
