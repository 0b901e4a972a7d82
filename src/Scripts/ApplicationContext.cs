/*
 * Holds process-wide static state: a service locator that Initialize creates and fills with an
 * instantiated audio service, and game data that LoadGameData builds from Addressables enemy
 * assets keyed by enemy type. Services is null until Initialize runs, and GameData until
 * LoadGameData runs.
 */
using PinAway.Enemies;
using PinAway.Utilities.Services;
using PinAway.Audio;
using System.Collections.Generic;
using System.Threading.Tasks;
using UnityEngine.AddressableAssets;

namespace PinAway
{
    public static class ApplicationContext
    {
        public static IServiceLocator Services;

        private static IGameData gameData;
        public static IGameData GameData => gameData;

        public static async Task Initialize()
        {
            Services = new ServiceLocator();

            await LoadServices();
        }

        public static async Task LoadGameData()
        {
            gameData = new GameData();
            await LoadEnemiesData();
        }

        private static async Task LoadEnemiesData()
        {
            var data = Addressables.LoadAssetsAsync<EnemyData>(AddressablesConstants.Labels.Enemies, null);

            Dictionary<EnemyType, EnemyData> enemiesData = new Dictionary<EnemyType, EnemyData>();

            foreach (var enemy in await data.Task)
            {
                // Dictionary.Add throws if two loaded assets share an EnemyType, so duplicate
                // types make the whole load fail.
                enemiesData.Add(enemy.EnemyType, enemy);
            }

            gameData.EnemiesData = enemiesData;
        }

        private static async Task LoadServices()
        {
            // ConfigureAwait(true) resumes on the captured context, so GetComponent and Register
            // run back on Unity's main thread.
            var audioService = (await Addressables.InstantiateAsync(AddressablesConstants.Paths.AudioService).Task.ConfigureAwait(true))
                .GetComponent<AudioService>();
            Services.Register(audioService);
        }
    }
}
