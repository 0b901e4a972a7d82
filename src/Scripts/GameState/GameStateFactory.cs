/*
 * Creates and loads game states as JSON files in a Saves folder under the persistent data path,
 * each named by its save name plus .save. Creating a state writes it to disk at once and makes the
 * folder if needed. Loading returns null when the file is missing or cannot be read or parsed.
 */
using System.IO;
using UnityEngine;

namespace PinAway.GameState
{
	public static class GameStateFactory
	{
		private static string SAVEDIRECTORY = "/Saves";
		private static string SAVEEXTENSION = ".save";
		
		public static GameState CreateNewGameState(string saveName)
		{
			string path = Application.persistentDataPath + SAVEDIRECTORY;
			if (!Directory.Exists(path))
			{
				Directory.CreateDirectory(path);
			}
			var gameState = CreateNewGameState();
			// An existing save with the same name is overwritten.
			File.WriteAllText(path + "/" + saveName + SAVEEXTENSION, JsonUtility.ToJson(gameState));
			return gameState;
		}

		public static GameState LoadGameState(string saveName)
		{
			var filePath = $"{Application.persistentDataPath}{SAVEDIRECTORY}/{saveName}{SAVEEXTENSION}";
			
			if (!File.Exists(filePath))
			{
				return null;
			}
			
			try
			{
				return JsonUtility.FromJson<GameState>(File.ReadAllText(filePath));
			}
			catch (System.Exception e)
			{
				Debug.LogError($"Failed to load game state: {e} at {filePath}");
				return null;
			}
		}
		
		private static GameState CreateNewGameState()
		{
			return new GameState();
		}
	}
}
