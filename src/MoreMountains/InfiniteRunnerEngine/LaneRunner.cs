using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using MoreMountains.Tools;
using UnityEngine.UI;


namespace MoreMountains.InfiniteRunnerEngine
{
	/// <summary>
	/// This character handles movement, pauses and displacement between different lanes
	/// </summary>
	public class LaneRunner : PlayableCharacter
	{
		[Space(10)]
		[Header("Lanes")]
		/// the width of a lane
		public float LaneWidth = 3;
		public int NumberOfLanes = 3;

		public GameObject Explosion;

		/// the current lane the player is on
		protected int _currentLane;

		/// the duration in seconds of a lane change
		public float ChangingLaneSpeed = 1;

		/// whether or not the runner is currently changing lanes
		protected bool _isMoving = false;

		/// the speed at which the runner is moved to catch up on the x axis
		public float catchUpSpeed = .5f;
		protected float[] lanePositions;

		protected bool _locked = false;

		public AudioClip impactSound;
		public ParticleSystem pickupParticles;

		public bool bulletProof = false;

		private int idleSoundDelay = 10;
		float lastIdleSound = 0;


		protected override void Awake()
		{
			Initialize();
			// we set at which lane we'll spawn


			_currentLane = NumberOfLanes / 2;
			if(NumberOfLanes % 2 == 1)
			{ 
				_currentLane++;
			}
			
			// Replaces the index computed above with the one read from the current z.
			UpdateCurrentLane(); 

			setIsWalking(true);
		}

		/// <summary>
		/// On Update we update the animator's parameters is the character is moving, and ask for changing lanes if needed.
		/// </summary>
		protected override void Update()
		{

			UpdateAnimator();

			CheckDeathConditions();

			lastIdleSound += Time.deltaTime;
			if (lastIdleSound > idleSoundDelay)
			{
				AudioManager.Instance.PlayRandomIdleSound(audioSource);
				lastIdleSound = 0;
			}

			 if (_stopped)
			{
				Move(LevelManager.Instance.Speed);

			}

			if (transform.position.x < LevelManager.Instance.catchUpX)
			{
				CatchUp();
			}
		}

		/// <summary>
		/// Moves the character one lane to the left
		/// </summary>
		public override void LeftStart()
		{
			if (_currentLane <= 3 - NumberOfLanes / 2) // if we're in the left lane
			{
				// we do nothing, in fact, we shouldn't be there as the button should have been disabled, but hey :)
				return;
			}
 
			if (_isMoving || _locked)
			{
				return;
			}

			// Left is +z, which lowers the lane number.
			StartCoroutine(MoveTo(transform.position + Vector3.forward * LaneWidth, ChangingLaneSpeed));
			// The index changes at once, before the move ends. The _isMoving check above blocks a
			// second change until then.
			_currentLane--;
		}

		/// <summary>
		/// Moves the character one lane to the right
		/// </summary>
		public override void RightStart()
		{
			if (_currentLane == 3 + NumberOfLanes / 2) // if we're in the right lane
			{
				// we do nothing, in fact, we shouldn't be there as the button should have been disabled, but hey :)
				return;
			}

			if (_isMoving || _locked)
			{
				return;
			}

			StartCoroutine(MoveTo(transform.position - Vector3.forward * LaneWidth, ChangingLaneSpeed));
			_currentLane++;
		}

		/// <summary>
		/// This coroutine will make the object move from its current position to the destination Vector3 in the specified time
		/// </summary>
		/// <returns>The to.</returns>
		/// <param name="destination">Destination.</param>
		/// <param name="movementDuration">Movement duration.</param>
		protected IEnumerator MoveTo(Vector3 destination, float movementDuration)
		{
			// NumberOfLanes / 2 is integer division. For 3 lanes of width 3 the runner stays
			// within z = ±3.
			float max_z = NumberOfLanes / 2 * LaneWidth;
			float min_z = max_z * -1f;

			if (destination.z > max_z)
            {
				destination = new Vector3 (destination.x, destination.y, max_z);
            }

			if (destination.z < min_z)
			{
				destination = new Vector3(destination.x, destination.y, min_z);
			}


			float elapsedTime = 0f;
			Vector3 initialPosition = transform.position;
			_isMoving = true;

			float sqrRemainingDistance = (transform.position - destination).sqrMagnitude;

			// Lerp clamps t to 1, so once movementDuration has passed the position equals the
			// destination and the loop ends.
			while (sqrRemainingDistance > float.Epsilon)
			{
				elapsedTime += Time.deltaTime;
				transform.position = Vector3.Lerp(initialPosition, destination, elapsedTime / movementDuration);
				sqrRemainingDistance = (transform.position - destination).sqrMagnitude;
				yield return null;
			}
			_isMoving = false;
			// Resyncs the lane from the position reached, in case the clamp above stopped short of
			// the requested lane.
			UpdateCurrentLane();
		}

		/// <summary>
		/// Maps z to a 1-based lane with bands 3 units wide, so lane centres z = 6, 3, 0, -3, -6
		/// give lanes 1 to 5. Lane 3 is always z = 0, whatever NumberOfLanes is.
		/// </summary>
		public void UpdateCurrentLane()
        {
			int lane = 3;

            if (transform.position.z > 1.5)
            {
				lane = 2;

				if (transform.position.z > 4.5)
                {
					lane = 1;
                }
            }

			if (transform.position.z < -1.5)
			{
				lane = 4;
				if (transform.position.z < -4.5)
				{
					lane = 5;
				}
			}

			_currentLane = lane;

		}

		/// <summary>
		/// When the character dies, we play a sound, spawn the explosion and destroy the character
		/// </summary>
		public override void Die()
		{
			AudioManager.Instance.PlayRandomDeathSound();

			if(Explosion != null)
            {
				GameObject explosionobj = GameObject.Instantiate(Explosion);

				// This needs a BoxCollider on the same object.
				explosionobj.transform.position = gameObject.transform.GetComponent<BoxCollider>().bounds.center;
			}

			Destroy(gameObject);
		}


        public void setIsWalking(bool isWalking)
		{
			_walking = isWalking;
		}

		public bool getIsWalking()
		{
			return _walking;
		}

		protected void CatchUp()
        {
            Move(catchUpSpeed * -1);
        }

		public int getCurrentLane()
		{
			return _currentLane;
		}

		public void setCurrentLane(int newLane)
        {

			_currentLane = newLane;
        }


		public void LockLane(float time)
        {

			StartCoroutine(LockLaneCo(time));
        }

		protected IEnumerator LockLaneCo(float time)
		{
			_locked = true;
			// Each call runs its own timer, and the first to finish clears the lock.
			yield return new WaitForSeconds(time);
			_locked = false;
		}

		protected override void CollisionEnter(GameObject collidingObject)
		{
			if (collidingObject.CompareTag("Player"))
			{
                // Reacts only when this runner is behind a runner that has stopped.
                if (transform.position.x < collidingObject.transform.position.x && collidingObject.GetComponent<LaneRunner>()._stopped)
                {
					// The int overload excludes its maximum, so this is 1 or 2.
					int direction = UnityEngine.Random.Range(1, 3);
					if (_currentLane == 3 + NumberOfLanes / 2)
					{
						LeftStart();
					}
					else if (_currentLane == 3 - NumberOfLanes / 2)
					{
						RightStart();
					}
					else
						if (direction == 1)
					{
						LeftStart();
					}
					else
					{
						RightStart();
					}
				}
			}
		}

		public virtual void ConsumeObj(GameObject target)
		{
			Stop(2);
			LockLane(2);

			MMAnimator.UpdateAnimatorTriggerIfExists(_animator, "eat");


		}

		protected virtual void OnEnable()
		{
			// Gives 24 to 45 seconds. Its parity also chooses the mirrored animation.
			int delay = UnityEngine.Random.Range(24, 46);
			idleSoundDelay = delay;
			MMAnimator.UpdateAnimatorBool(_animator, "is_mirrored", delay % 2 != 0);
		}

        private void OnParticleCollision(GameObject other)
        {
            if (other.CompareTag("Bullet"))
            {
				LevelManager.Instance.KillCharacter(this);
            }
        }
    }
}
