/*
 * Base for recycled list views of part items keyed by string id; each subclass finds its rows,
 * refreshes them in place and scrolls to a part.
 */
using UnityEngine;

/// <summary>
/// 装备列表。
/// </summary>
public abstract class ZBList<TRow> : ZBListBase<string, ZBPartItemUIViewModel, TRow>, ZBList, IZBListBase where TRow : ZBPartRowUIView
{
	/// <summary>
	/// 首次创建时，从第0号元素到哪一行结束，这个是随着已经点击了关闭按钮之后点重新加载的快捷方式
	/// </summary>
	protected int indexOffset;

	public abstract void FindJieDian();

	public override void InitList()
	{
		base.InitList();
		gameObject.SetActive(true);
		// Turns the list on but parks it far to the side; subclasses call this after spawning
		// their rows.
		transform.localPosition = new Vector3(10000, 0, 0);
	}

	/// <summary>
	/// 重新加载，但不会重新设置列表的位置，这样就不会发生闪烁了
	/// </summary>
	public abstract void RefreshListNotChangeData();

	public abstract void FindPart(string partId);
}
