using System.Collections.Generic;
using UnityEngine;
using MoreMountains.Tools;

namespace MoreMountains.InfiniteRunnerEngine
{
	/// <summary>
	/// Holds the game's state, points and saved progress, and survives scene loads
	/// </summary>
	public class GameManager : Singleton<GameManager>
	{
		/// the possible states of the game
		public enum GameStatus { BeforeGameStart, GameInProgress }

		public GameStatus Status;
		public int Points;
		/// the highest level unlocked
		public int MaxLevel = 1;
		public int CurrentLevel = 1;

		/// the name of the chosen character model, and the materials of the models
		public string modelName;
		public CharacterSelection.ModelTexture[] modelTextures;
		public Dictionary<string, Material> modelTextureList;

		protected override void Awake()
		{
			base.Awake();
			DontDestroyOnLoad(gameObject);
		}

		public virtual void SetTimeScale(float newTimeScale)
		{
			Time.timeScale = newTimeScale;
		}

		public virtual void AddPoints(int pointsToAdd)
		{
			Points += pointsToAdd;
		}

		/// <summary>
		/// Saves the progress and the chosen model
		/// </summary>
		public virtual void Save()
		{
			PlayerPrefs.SetInt("MaxLevel", MaxLevel);
			PlayerPrefs.SetInt("CurrentLevel", CurrentLevel);
			PlayerPrefs.SetString("modelName", modelName);
			PlayerPrefs.Save();
		}

		/// <summary>
		/// Reads back what Save wrote
		/// </summary>
		public virtual void Load()
		{
			MaxLevel = PlayerPrefs.GetInt("MaxLevel", 1);
			CurrentLevel = PlayerPrefs.GetInt("CurrentLevel", 1);
			modelName = PlayerPrefs.GetString("modelName", modelName);
		}
	}
}
