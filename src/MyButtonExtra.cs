using UnityEngine;

public static class MyButtonExtra
{
	/// <summary>
	/// 快捷添加按钮回调
	/// </summary>
	/// <param name="button">Button.</param>
	/// <param name="target">Target.</param>
	/// <param name="onClickName">On click name.</param>
	public static void SetTargetAndFunName (this MyButton button, GameObject target, string onClickName)
	{
		if (button != null) {
			button.target=target;
			button.onClickName=onClickName;
		}
	}
}
