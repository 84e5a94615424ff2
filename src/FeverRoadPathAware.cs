/// <summary>
/// On reset, reactivates the second child of this object's transform.
/// </summary>
public class FeverRoadPathAware : PathAwareObject
{
	public override void ResetDatas()
	{
		base.transform.GetChild(1).gameObject.SetActive(true);
	}
}
