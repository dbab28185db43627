using System.Collections.Generic;
using UnityEngine;

namespace MoreMountains.Tools
{
	/// <summary>
	/// An object to pool, and how many copies of it
	/// </summary>
	[System.Serializable]
	public class MMMultipleObjectPoolerObject
	{
		public GameObject GameObjectToPool;
		public int PoolSize;
	}

	/// <summary>
	/// Pools copies of several objects and hands out a random inactive one
	/// </summary>
	public class MMMultipleObjectPooler : MMObjectPooler
	{
		/// the objects to pool
		public List<MMMultipleObjectPoolerObject> Pool;

		protected List<GameObject> _pooledGameObjects;

		/// <summary>
		/// On Awake, we fill the pool
		/// </summary>
		protected virtual void Awake()
		{
			FillObjectPool();
		}

		/// <summary>
		/// Adds inactive copies of each object of the list, as children of this one
		/// </summary>
		protected virtual void FillObjectPool()
		{
			_pooledGameObjects = new List<GameObject>();
			foreach (MMMultipleObjectPoolerObject pooledObject in Pool)
			{
				for (int i = 0; i < pooledObject.PoolSize; i++)
				{
					GameObject newGameObject = Instantiate(pooledObject.GameObjectToPool);
					newGameObject.SetActive(false);
					newGameObject.transform.SetParent(transform);
					_pooledGameObjects.Add(newGameObject);
				}
			}
		}

		public override GameObject GetPooledGameObject()
		{
			List<GameObject> inactiveObjects = _pooledGameObjects.FindAll(pooledGameObject => !pooledGameObject.activeSelf);
			if (inactiveObjects.Count == 0)
			{
				return null;
			}
			return inactiveObjects[Random.Range(0, inactiveObjects.Count)];
		}

		/// <summary>
		/// Destroys the pool's objects and fills it again from the list
		/// </summary>
		public virtual void ResetObjectPool()
		{
			foreach (GameObject pooledGameObject in _pooledGameObjects)
			{
				Destroy(pooledGameObject);
			}
			FillObjectPool();
		}
	}
}
