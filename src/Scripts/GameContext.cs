/*
 * Plain settable property bag that GameplayManager fills with scene references and passes to each
 * sub-manager and the player controller during startup.
 */
using PinAway.Enemies;
using PinAway.Input;
using PinAway.Pin;
using PinAway.UI;
using UnityEngine;

namespace PinAway
{
    public class GameContext : IGameContext
    {
        public PlayerController PlayerController { get; set; }
        public Camera GameCamera { get; set; }
        public Canvas Canvas { get; set; }
        public InputListener InputListener { get; set; }
        public IUIManager UIManager { get; set; }
        public IEnemiesManager EnemiesManager { get; set; }
    }
}
