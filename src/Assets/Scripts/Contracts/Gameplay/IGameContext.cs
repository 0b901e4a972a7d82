/*
 * Gives sub-managers one shared access point to the player controller, camera, canvas, input
 * listener, and the UI and enemy managers.
 */
using PinAway.Enemies;
using PinAway.Input;
using PinAway.Pin;
using PinAway.UI;
using UnityEngine;

namespace PinAway
{
	public interface IGameContext
	{
		PlayerController PlayerController { get; }
		Camera GameCamera { get; } 
		Canvas Canvas { get; }
		InputListener InputListener { get; }
		IUIManager UIManager { get; }
		IEnemiesManager EnemiesManager { get; }
	}
}
