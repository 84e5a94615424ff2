/*
 * Contract for showing and hiding a view, where ShowView refreshes data unless false is passed.
 */
namespace BrireRel
{
	public interface IViewModeBase
	{
		void ShowView(bool isRefreshData = true);

		void HideView();
	}
}
