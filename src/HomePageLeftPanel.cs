/*
 * On Start, shows the first child only when the function-open service reports "s008" open,
 * otherwise hides it.
 */
using UnityEngine;

public class HomePageLeftPanel : MonoBehaviour
{
	private void Start()
	{
		if (!JinxServiceFactory.SharedJinxServiceFactory().GetFunctionOpenService().GetFunctionIsOpen("s008"))
		{
			base.transform.GetChild(0).gameObject.SetActive(value: false);
		}
		else
		{
			base.transform.GetChild(0).gameObject.SetActive(value: true);
		}
	}
}
