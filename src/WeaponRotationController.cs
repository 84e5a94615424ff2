/*
 * Spins a weapon model. Dragging turns the inner grandchild about y by -0.5 × delta.x × speed
 * degrees. While the left mouse button is up, the grandchild's parent auto-rotates by 100 × 0.2 =
 * 20 × Player.dt degrees each frame.
 */
using UnityEngine;

public class WeaponRotationController : MonoBehaviour {

	public float speed = 1f;
	public bool canRotate = true;
	
	private Transform mTrans;
	
	// Use this for initialization
	void Start () {
		this.canRotate = true;
		
		// The object needs a first child that has its own first child, or GetChild throws here.
		mTrans = this.transform.GetChild(0).GetChild(0);
		
		UIEventListener.Get(this.gameObject).onDrag = DragGameObject;
	}
	
    void OnDrag(Vector2 delta)
	{
		UICamera.currentTouch.clickNotification = UICamera.ClickNotification.None;
		mTrans.localRotation = Quaternion.Euler(0f, -0.5f * delta.x * speed, 0f) * mTrans.localRotation;
	}
	
	void DragGameObject(GameObject go,Vector2 delta)
	{
		mTrans.localRotation = Quaternion.Euler(0f, -0.5f * delta.x * speed, 0f) * mTrans.localRotation;
	}
	
	// Update is called once per frame
	void Update () {

		// Holding the left button pauses auto-rotation, and releasing it resumes.
		if (Input.GetMouseButtonDown(0))
		{
			this.canRotate = false;
		}
		
		if (Input.GetMouseButtonUp(0))
		{
			this.canRotate = true;
		}
	   
		if(this.canRotate)
		{
			mTrans.parent.localRotation *= Quaternion.Euler(0f, 100*Player.dt*0.2f, 0f);
		}
	}
	
	static float ClampAngle(float angle, float min, float max)
	{
		if (angle < -360)
			angle += 360;
		if (angle > 360)
			angle -= 360;
		return Mathf.Clamp(angle, min, max);
	}
}
