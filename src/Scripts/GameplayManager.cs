/*
 * Gameplay scene entry point: Start bundles serialized scene references into one shared
 * GameContext, initializes the UI and enemy managers, then the player, then runs each manager's
 * PostInitialize, switches input to the gameplay map and locks the cursor. Update ticks each
 * sub-manager every frame.
 */
using PinAway.Enemies;
using PinAway.Input;
using PinAway.Pin;
using PinAway.UI;
using System.Collections.Generic;
using UnityEngine;

namespace PinAway
{
    public class GameplayManager : MonoBehaviour, IGameplayManager
    {
        [SerializeField] private PlayerController playerController;
        [SerializeField] private Camera gameCamera;
        [SerializeField] private Canvas canvas;

        [Header("Managers")]
        [SerializeField] private UIManager uiManager;
        [SerializeField] private EnemiesManager enemiesManager;

        IGameContext gameContext;
        private List<ISubManager> subManagers;

        public static void ToggleCursor(bool toggle)
        {
            Cursor.visible = toggle;
            // Showing the cursor also unlocks it, and hiding it locks it to the centre of the game
            // view.
            Cursor.lockState = toggle ? CursorLockMode.None : CursorLockMode.Locked;
        }

        private void Start()
        {
            // If the scene was opened without the main application's startup, the main menu is
            // loaded and nothing here is set up.
            if (!MainApplication.Initialized)
            {
                MainApplication.LoadMainMenuScene();
                return;
            }

            gameContext = new GameContext
            {
                PlayerController = playerController,
                GameCamera = gameCamera,
                Canvas = canvas,
                InputListener = InputListener.Instance,
                UIManager = uiManager,
                EnemiesManager = enemiesManager
            };

            subManagers = new List<ISubManager>
            {
                uiManager,
                enemiesManager,
            };

            foreach (var manager in subManagers)
            {
                manager.Initialize(gameContext);
            }

            playerController.Initialize(gameContext);

            // This second pass runs only after every manager and the player have received the
            // context, so managers can rely on one another being initialized.
            foreach (var manager in subManagers)
            {
                manager.PostInitialize();
            }

            gameContext.InputListener.SwitchInputMap(InputListener.InputMaps.Gameplay);
            ToggleCursor(false);
        }

        private void Update()
        {
            // Skips ticking when Start returned early, because subManagers was never created.
            if (!MainApplication.Initialized) return;

            foreach (var manager in subManagers)
            {
                manager.UpdateManager();
            }
        }
    }
}
