/*
 * Contract with a Report action and a StartReport call that returns a bool.
 */
namespace BrireRel.GameCenter
{
	public interface IReporter
	{
		void Report();

		bool StartReport();
	}
}
