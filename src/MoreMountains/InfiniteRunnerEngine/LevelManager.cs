using System.Collections.Generic;
using UnityEngine;
using MoreMountains.Tools;

namespace MoreMountains.InfiniteRunnerEngine
{
	/// <summary>
	/// The ZombieRunner level: its speed and bounds, what the runners eat, and the bosses left to defeat
	/// </summary>
	public class LevelManager : Singleton<LevelManager>
	{
		/// the level's speed, at which a stopped runner is carried back
		public float Speed = 2;
		/// runners behind this x catch up
		public float catchUpX = -2;
		/// runners behind this x die
		public float deathX = -10;
		/// true while a lane-locking piece waits for the track to clear
		public bool disableSpawning;
		public List<Boss> currentBosses = new List<Boss>();

		/// the poolable objects on the track, that is the active ones
		public int poolableObjectsCount
		{
			get { return FindObjectsOfType<MMPoolableObject>().Length; }
		}

		/// <summary>
		/// On Start, the level is in progress, so the spawners spawn
		/// </summary>
		protected virtual void Start()
		{
			GameManager.Instance.Status = GameManager.GameStatus.GameInProgress;
		}

		/// <summary>
		/// The character eats the object; a pickup's effect lands
		/// </summary>
		public virtual void ConsumeObj(LaneRunner character, GameObject obj)
		{
			character.ConsumeObj(obj);

			Pickup pickup = obj.GetComponent<Pickup>();
			if (pickup == null)
			{
				return;
			}
			if (pickup.bulletProof)
			{
				character.bulletProof = true;
			}
			if (pickup.destroyAll)
			{
				foreach (MMPoolableObject poolableObject in FindObjectsOfType<MMPoolableObject>())
				{
					if (poolableObject.gameObject != obj)
					{
						poolableObject.Destroy();
					}
				}
			}
			if (character.pickupParticles)
			{
				character.pickupParticles.startColor = pickup.getActiveColor();
				character.pickupParticles.Play();
			}
		}

		/// <summary>
		/// A bullet-proof character loses its shield; any other dies
		/// </summary>
		public virtual void KillCharacter(LaneRunner character)
		{
			if (character.bulletProof)
			{
				character.bulletProof = false;
				AudioManager.Instance.PlaySound(AudioManager.Instance.bulletProofBreakSound, character.audioSource);
				return;
			}
			character.Die();
		}

		/// <summary>
		/// When no boss is left, the level is won and the next one unlocked
		/// </summary>
		public virtual void CheckIfAllBossesDefeated()
		{
			if (currentBosses.Count > 0)
			{
				return;
			}
			if (GameManager.Instance.CurrentLevel + 1 > GameManager.Instance.MaxLevel)
			{
				GameManager.Instance.MaxLevel = GameManager.Instance.CurrentLevel + 1;
			}
			GameManager.Instance.Save();
		}
	}
}
