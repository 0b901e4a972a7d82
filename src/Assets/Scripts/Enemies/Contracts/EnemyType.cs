/*
 * Lists enemy kinds; enemy data and enemy controllers identify themselves by it.
 */
namespace PinAway.Enemies
{
	public enum EnemyType
	{
		SimplePin
	}
}
