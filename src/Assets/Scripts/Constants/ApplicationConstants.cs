/*
 * Central constant keys: an Animator parameter hash for enemy speed, computed once, plus
 * Addressables addresses and the label used for enemy assets.
 */
namespace PinAway
{
	public static class AnimationConstants
	{
		public static class Enemy
		{
			public static readonly int Speed = UnityEngine.Animator.StringToHash("Speed");
		}
	}
	
	public static class AddressablesConstants
	{
		public static class Paths
		{
			public const string LoadingScreen = "@LoadingScreen";
			public const string AudioService = "@AudioService";

		}
		
		public static class Labels
		{
			public const string Enemies = "Enemies";
		}
	}
}
