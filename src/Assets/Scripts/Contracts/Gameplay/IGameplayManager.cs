/*
 * Empty marker interface: it declares no members for implementers to provide.
 */
namespace PinAway
{
	public interface IGameplayManager
	{
	}
}
