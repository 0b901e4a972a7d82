/*
 * Collects the enemy controllers present when it is initialized, initializes each with the shared
 * context, and re-raises their detection events through its own two events.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace PinAway.Enemies
{
	public class EnemiesManager : MonoBehaviour, IEnemiesManager
	{
		private List<EnemyController> enemyControllers;
		private IGameContext gameContext;
		
		public event Action OnPlayerDetected;
		public event Action OnPlayerLost;

		public void Initialize(IGameContext gameContext)
		{
			this.gameContext = gameContext;
			// FindObjectsOfType returns only active objects, so enemies enabled or spawned later
			// are not tracked.
			enemyControllers = FindObjectsOfType<EnemyController>().ToList();

			foreach (var enemyController in enemyControllers)
			{
				enemyController.Initialize(gameContext);
				// Each lambda reads the event when it fires, so listeners added after Initialize
				// still receive it.
				enemyController.OnPlayerDetected += () => OnPlayerDetected?.Invoke();
				enemyController.OnPlayerLost += () => OnPlayerLost?.Invoke();
			}
		}
		
		public void PostInitialize()
		{
			
		}
		
		public void UpdateManager()
		{
			
		}
	}
}
