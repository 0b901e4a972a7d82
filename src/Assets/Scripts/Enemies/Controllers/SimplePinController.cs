/*
 * A concrete enemy controller that reports its kind as SimplePin.
 */
namespace PinAway.Enemies.Controllers
{
	public class SimplePinController : EnemyController
	{
		protected override EnemyType EnemyType => Enemies.EnemyType.SimplePin;
	}
}
