/*
 * Contract for a service that needs only an initialization step.
 */
namespace BrireRel
{
	public interface IMonoService
	{
		void InitService();
	}
}
