/*
 * Shows the overseas node and hides the domestic node each time this component is enabled.
 */
using BrireRel;
using UnityEngine;

/// <summary>
/// 国内  or 海外 控制显示节点
/// </summary>
public class GobjShowControlByHong : MonoBehaviour
{
    [SerializeField,CustomLabel("海外版本显示节点")]
	private GameObject curHaiWaiGobj;

    [SerializeField, CustomLabel("国内版本显示节点")]
    private GameObject curGuoNeiGobj;

    private void OnEnable()
	{
        curHaiWaiGobj.SetActive(true);
        curGuoNeiGobj.SetActive(false);
    }
}
