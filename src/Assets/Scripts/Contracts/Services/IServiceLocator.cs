/*
 * Registers services by type and retrieves them, either as required or optionally.
 */
namespace PinAway.Utilities.Services
{
	public interface IServiceLocator
	{
		void Register<T>(T service) where T : IService;
		
		T GetService<T>() where T : IService;
		
		bool TryGetService<T>(out T service) where T : IService;
	}
}
