using UnityEngine;

namespace MoreMountains.Tools
{
	/// <summary>
	/// Put on a spawned object's child, it makes that child active again on spawn
	/// </summary>
	public class ReactivateOnSpawn : MonoBehaviour
	{
		public virtual void Reactivate()
		{
			gameObject.SetActive(true);
		}
	}
}
