using UnityEngine;

namespace MoreMountains.Tools
{
	/// <summary>
	/// An object that a pooler hands out, and that goes back to its pool when destroyed
	/// </summary>
	public class MMPoolableObject : MonoBehaviour
	{
		/// if true, this object locks the lanes: it is held until the track is clear
		public bool lockLanesOnSpawn;
		/// the sound played when this object spawns, over the spawner's own
		public AudioClip SpawnSound;

		public delegate void Events();
		public event Events OnSpawnComplete;

		/// <summary>
		/// Returns the object to its pool by deactivating it
		/// </summary>
		public virtual void Destroy()
		{
			gameObject.SetActive(false);
		}

		public virtual void TriggerOnSpawnComplete()
		{
			if (OnSpawnComplete != null)
			{
				OnSpawnComplete();
			}
		}
	}
}
