using System.Collections;
using UnityEngine;
using MoreMountains.Tools;

namespace MoreMountains.InfiniteRunnerEngine
{
	/// <summary>
	/// The base of the level's characters: animation, death line, movement along x and stops
	/// </summary>
	public class PlayableCharacter : MonoBehaviour
	{
		/// the source this character's sounds play on
		public AudioSource audioSource;

		protected Animator _animator;
		protected bool _stopped = false;
		protected bool _walking = false;

		protected virtual void Awake()
		{
			Initialize();
		}

		/// <summary>
		/// Gets the animator and the audio source
		/// </summary>
		protected virtual void Initialize()
		{
			_animator = GetComponent<Animator>();
			audioSource = GetComponent<AudioSource>();
		}

		protected virtual void Update()
		{
			UpdateAnimator();
			CheckDeathConditions();
		}

		protected virtual void UpdateAnimator()
		{
			MMAnimator.UpdateAnimatorBool(_animator, "is_walking", _walking);
		}

		/// <summary>
		/// A character that has fallen behind the level's death line dies
		/// </summary>
		protected virtual void CheckDeathConditions()
		{
			if (transform.position.x < LevelManager.Instance.deathX)
			{
				Die();
			}
		}

		/// <summary>
		/// Moves the character back along x by speed per second
		/// </summary>
		public virtual void Move(float speed)
		{
			transform.position = transform.position - new Vector3(speed * Time.deltaTime, 0, 0);
		}

		/// <summary>
		/// Keeps the character stopped for that many seconds
		/// </summary>
		public virtual void Stop(float duration)
		{
			StartCoroutine(StopCo(duration));
		}

		protected IEnumerator StopCo(float duration)
		{
			_stopped = true;
			yield return new WaitForSeconds(duration);
			_stopped = false;
		}

		public virtual void LeftStart() { }

		public virtual void RightStart() { }

		public virtual void Die() { }

		protected virtual void OnCollisionEnter(Collision collision)
		{
			CollisionEnter(collision.gameObject);
		}

		protected virtual void CollisionEnter(GameObject collidingObject) { }
	}
}
