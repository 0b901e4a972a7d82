/*
 * Lifecycle contract for managers: setup with the shared context, post-setup, and updating.
 */
namespace PinAway
{
	public interface ISubManager
	{
		void Initialize(IGameContext gameContext);
		void PostInitialize();
		
		void UpdateManager();
	}
}
