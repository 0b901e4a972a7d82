/*
 * Empty marker interface; implementing it adds no members to a type.
 */
namespace PinAway
{
	public interface IService
	{
	}
}
