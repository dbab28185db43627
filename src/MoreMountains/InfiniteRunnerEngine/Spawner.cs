using UnityEngine;
using MoreMountains.Tools;

namespace MoreMountains.InfiniteRunnerEngine
{	
	/// <summary>
	/// This class is responsible for spawning pooled objects
	/// </summary>
	[RequireComponent(typeof(MMObjectPooler))]
	public class Spawner : MonoBehaviour 
	{
		[Header("Size")]
		/// This component lets you spawn randomly sized objects. The MinimumSize and MaximumSize vector3s below will be used to define the minimal and maximum possible sizes for those objects.
		public Vector3 MinimumSize = new Vector3(1f,1f,1f);
		public Vector3 MaximumSize = new Vector3(1f,1f,1f);
        public bool PreserveRatio;
		
		[Space(10)]
		[Header("When can it spawn?")]
		/// boolean used to allow the spawn to be on or off
		public bool Spawning=true;
		
		/// This component lets you spawn objects only while the game is in progress (not at the main menu or when the player has lost control of his character for example). If this is true, spawning will happen only when the status of the game is "GameInProgress".
		public bool OnlySpawnWhileGameInProgress = true;
        public bool PlaceInRandomLane;

        private AudioSource audioSource;
        public AudioClip SpawnSound;
		
        [Space(10)]
        [Header("Rotation")]
		/// This component can randomly rotate all the objects it spawns. The MinimumRotation and MaximumRotation vector3s below will be used to define the minimal and maximum possible rotations for those objects. As usual, rotation is defined in degrees around X, Y and Z.
        public Vector3 MinimumRotation;
        public Vector3 MaximumRotation;

        public bool overrideLevelMangerDisable;

        /// the initial delay (in seconds) to wait before spawning the first object
        public float InitialDelay;

        [Space(10)]
		/// a precise animator can trigger when the item spawns
		public Animator SpawnAnimator;
		/// the name of the trigger to look for on spawn. Set it up in your object's animator, and make sure you match the exact name.
		public string SpawnAnimatorTrigger;

		protected MMObjectPooler _objectPooler;
		protected float _startTime;

        private GameObject lockedObject;
		
		/// <summary>
		/// Initialization, we get our object pooler, the start time and the audio source
		/// </summary>
		protected virtual void Awake()
		{
			_objectPooler = this.gameObject.GetComponent<MMObjectPooler>();
			// InitialDelay is counted from Awake, not from the start of play.
			_startTime=Time.time;
            audioSource = GetComponent<AudioSource>();
        }

		/// <summary>
		/// Spawns a new object and positions/animates it
		/// </summary>
        public virtual GameObject Spawn (Vector3 spawnPosition,bool triggerObjectActivation=true) 
		{
			// if only spawning when game is in progress and game's not on , we do nothing
			if (OnlySpawnWhileGameInProgress && (GameManager.Instance.Status!=GameManager.GameStatus.GameInProgress))
			{
				return null;
			}
			// if the initial delay hasn't passed, we do nothing
			if ((Time.time - _startTime<InitialDelay) || (!Spawning))
			{
				return null;
			}		

			// we get the next object in the pool and make sure it's not null
			GameObject nextGameObject=_objectPooler.GetPooledGameObject();

            if (nextGameObject == null) { return null; }

            // While spawning is disabled by a lock, calls return null until the track count drops
            // to zero. Then the held piece replaces the object just taken from the pool. If
            // nothing is held, spawning is re-enabled.
            if (LevelManager.Instance.disableSpawning && !overrideLevelMangerDisable)
            {
                if (LevelManager.Instance.poolableObjectsCount > 0)
                {
                    return null;
                }
                else
                {
                    if (lockedObject == null)
                    {
                        LevelManager.Instance.disableSpawning = false;
                    }
                    else
                    {
                        // The held piece goes through scaling, positioning and rotation again,
                        // using this call's spawnPosition, and is let go.
                        nextGameObject = lockedObject;
                        lockedObject = null;
                    }
                }
            }

            Vector3 randomSize;
            if (!this.PreserveRatio)
            {
                randomSize = new Vector3(Random.Range(MinimumSize.x, MaximumSize.x), Random.Range(MinimumSize.y, MaximumSize.y), Random.Range(MinimumSize.z, MaximumSize.z));
            } else
            {
                // Only the x bounds are used here, so the scale stays uniform. For example, x
                // between 1 and 2 gives a scale from (1,1,1) to (2,2,2).
                randomSize = Vector3.one * Random.Range(MinimumSize.x, MaximumSize.x);
            }
            nextGameObject.transform.localScale = randomSize;
			if (nextGameObject.GetComponent<MMPoolableObject>()==null)
			{
				// Scale has already been applied by the time this check throws.
				throw new System.Exception(gameObject.name+" is trying to spawn objects that don't have a PoolableObject component.");
			}

            if (PlaceInRandomLane)
            {
                // The integer Random.Range excludes its upper bound, so this picks one of five
                // lanes, -2 to 2. At 3 units each, the Z offsets are -6, -3, 0, 3 or 6.
                int selectedLane = Random.Range(-2, 3);
                float zOffset = selectedLane * 3;
                spawnPosition = spawnPosition + new Vector3(0, 0, zOffset);
            }
			// position of the spawned object
            nextGameObject.transform.position = spawnPosition;
			
			// rotation of the spawned object		
			float randomRotationX=Random.Range(MinimumRotation.x,MaximumRotation.x);
			float randomRotationY=Random.Range(MinimumRotation.y,MaximumRotation.y);
			float randomRotationZ=Random.Range(MinimumRotation.z,MaximumRotation.z);
			nextGameObject.transform.eulerAngles=new Vector3(randomRotationX,randomRotationY,randomRotationZ);

            if (_objectPooler.spawnBosses && nextGameObject.GetComponent<Boss>() == null)
            {
                nextGameObject.AddComponent<Boss>();
            }
			// A lane-locking piece is held back while anything is still on the track. It is
			// stored, spawning is disabled and null is returned without activating it. A later
			// call re-places it once the count reaches zero.
			if (nextGameObject.GetComponent<MMPoolableObject>().lockLanesOnSpawn && (LevelManager.Instance.poolableObjectsCount > 0))
            {
                LevelManager.Instance.disableSpawning = true;
                lockedObject = nextGameObject;
                return null;
            }
            else
            {
                nextGameObject.SetActive(true);
            }
            // activation
            if (triggerObjectActivation)
			{
				MMPoolableObject poolableObject = nextGameObject.GetComponent<MMPoolableObject>();
				if (poolableObject!=null)
				{
					poolableObject.TriggerOnSpawnComplete();
                    if(audioSource != null)
                    {
                        // The object's own sound takes priority over the spawner's. Without an
                        // AudioSource, nothing plays.
                        if(poolableObject.SpawnSound != null)
                        {
                            audioSource.clip = poolableObject.SpawnSound;
                            audioSource.Play();
                        } else if (SpawnSound != null)
                        {
                            audioSource.clip = SpawnSound;
                            audioSource.Play();
                        }
                    }
					
				}
                // Only direct children are checked, not deeper descendants.
                foreach (Transform child in nextGameObject.transform)
                {
                    if(child.gameObject.GetComponent<ReactivateOnSpawn>() != null)
                    {
                        child.gameObject.GetComponent<ReactivateOnSpawn>().Reactivate();
                    }
                }
            }
			// This fires on every spawn that returns an object, even when triggerObjectActivation
			// is false.
			if (SpawnAnimator)
			{
				SpawnAnimator.SetTrigger(SpawnAnimatorTrigger);
			}
			return nextGameObject;
		}
	}
}
