/*
 * Describes game data holding enemy settings keyed by enemy type.
 */
using System.Collections.Generic;
using PinAway.Enemies;

namespace PinAway
{
	public interface IGameData
	{
		Dictionary<EnemyType, EnemyData> EnemiesData { get; set; }
	}
}
