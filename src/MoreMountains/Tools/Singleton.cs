using UnityEngine;

namespace MoreMountains.Tools
{
	/// <summary>
	/// Gives a component one instance, reached through Instance
	/// </summary>
	public class Singleton<T> : MonoBehaviour where T : Component
	{
		protected static T _instance;

		/// <summary>
		/// The instance that woke, else a new GameObject named after T holding a T
		/// </summary>
		public static T Instance
		{
			get
			{
				if (_instance == null)
				{
					_instance = new GameObject(typeof(T).Name).AddComponent<T>();
				}
				return _instance;
			}
		}

		/// <summary>
		/// On Awake, this component becomes the instance
		/// </summary>
		protected virtual void Awake()
		{
			_instance = this as T;
		}
	}
}
