using UnityEngine;

namespace MoreMountains.Tools
{
	/// <summary>
	/// A pool of objects that a Spawner takes its objects from
	/// </summary>
	public abstract class MMObjectPooler : MonoBehaviour
	{
		/// if true, the objects this pool hands out are bosses
		public bool spawnBosses;

		/// <summary>
		/// Returns an inactive object of the pool, or null when all of them are out
		/// </summary>
		public abstract GameObject GetPooledGameObject();
	}
}
