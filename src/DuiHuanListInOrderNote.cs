/// <summary> 使用这个List 请先继承 HuanListInOrderNote</summary>
public class DuiHuanListInOrderNote<T>
{
	/// <summary>
	/// Ordering key, set by the constructor below.
	/// </summary>
	public int SortIndex;
	public  T Previous;
	/// <summary>
	/// Protected, so only subclasses can create instances.
	/// </summary>
	protected DuiHuanListInOrderNote(int sortIndex)
	{
		SortIndex = sortIndex;
	}
}
