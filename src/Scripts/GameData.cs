/*
 * Holds enemy definitions keyed by enemy type, starting empty until ApplicationContext assigns the
 * loaded dictionary.
 */
using PinAway.Enemies;
using System.Collections.Generic;

namespace PinAway
{
    public class GameData : IGameData
    {
        public Dictionary<EnemyType, EnemyData> EnemiesData { get; set; }

        public GameData()
        {
            EnemiesData = new Dictionary<EnemyType, EnemyData>();
        }
    }
}
