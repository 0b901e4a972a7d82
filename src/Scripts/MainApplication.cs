/*
 * Static entry point that runs ApplicationContext initialization once and moves between the
 * gameplay and main menu scenes. It shows an addressable loading screen while game data loads.
 */
using System.Threading.Tasks;
using PinAway.UI;
using UnityEngine;
using UnityEngine.AddressableAssets;
using UnityEngine.ResourceManagement.AsyncOperations;
using UnityEngine.SceneManagement;

namespace PinAway
{
    public static class MainApplication
    {
        static LoadingScreenController loadingScreen;
    
        public static bool Initialized { get; private set; }

        public static async Task Initialize()
        {
            if (Initialized)
                return;

            await ApplicationContext.Initialize();
            Initialized = true;
        }
    
        /// <summary>
        /// The method is async void, so callers cannot await it. The loading screen stays up until
        /// LoadGameData finishes, is destroyed, and the scene load then starts.
        /// </summary>
        public static async void LoadGameplayScene()
        {
            if (!loadingScreen)
                loadingScreen = (await Addressables.InstantiateAsync(AddressablesConstants.Paths.LoadingScreen).Task.ConfigureAwait(true)).GetComponent<LoadingScreenController>();

            await LoadGameData();
        
            Object.Destroy(loadingScreen.gameObject);
            SceneManager.LoadSceneAsync(ScenesConstants.Gameplay);
        }

        public static async void LoadMainMenuScene()
        {
            if (!loadingScreen)
                loadingScreen = (await Addressables.InstantiateAsync(AddressablesConstants.Paths.LoadingScreen).Task.ConfigureAwait(true)).GetComponent<LoadingScreenController>();
            
            // Here the loading screen is destroyed right after it is created, because no data load
            // happens on this path.
            Object.Destroy(loadingScreen.gameObject);
            var sceneOperation = SceneManager.LoadSceneAsync(ScenesConstants.MainMenu);
            // Pause and death views leave timeScale at 0 and change the cursor, so both are
            // restored once the menu scene has finished loading.
            sceneOperation.completed += _ => GameplayManager.ToggleCursor(true);
            sceneOperation.completed += _ => Time.timeScale = 1f;
        }

        static async Task LoadGameData()
        {
            await ApplicationContext.LoadGameData();
        }
    }
}
