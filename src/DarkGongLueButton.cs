/*
 * Button subclass whose InitButton only runs the inherited box-collider check.
 */
using UnityEngine;

public class DarkGongLueButton  : MyButton
{
	[SerializeField]
	private UIWidget btnRect;

	public void InitButton()
	{
		base.CheckBoxCollider();
	}
}
