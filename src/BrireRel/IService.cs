/*
 * Contract for a service that can be initialized and later reset.
 */
namespace BrireRel
{
	public interface IService
	{
		void InitService();

		void ResetService();
	}
}
