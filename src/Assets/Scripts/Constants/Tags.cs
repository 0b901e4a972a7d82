/*
 * Tag strings compared against collider tags, such as enemy vision rays.
 */
namespace PinAway
{
	public static class Tags
	{
		public const string Player = "Player";
		public const string Enemy = "Enemy";
	}
}
