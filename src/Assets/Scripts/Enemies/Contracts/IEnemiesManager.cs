/*
 * Sub-manager contract that exposes player-detected and player-lost events.
 */
using System;
using PinAway.Pin;
using UnityEngine;
using UnityEngine.AI;

namespace PinAway.Enemies
{
	public interface IEnemiesManager : ISubManager
	{
		event Action OnPlayerDetected;
		event Action OnPlayerLost;
	}
}
