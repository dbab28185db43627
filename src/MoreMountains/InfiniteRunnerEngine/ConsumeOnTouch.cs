/*
 * Lets an object be consumed by a Player-tagged object that has a LaneRunner, through either a 2D
 * or a 3D trigger. Consuming it plays optional particles, turns off its own CapsuleCollider so it
 * cannot fire again, sets Death_b on a child Animator if that parameter exists, hands it to
 * LevelManager.ConsumeObj and adds pointValue to GameManager. OnEnable turns the collider back on
 * so a reused object can be consumed again.
 */
using UnityEngine;
using MoreMountains.Tools;

namespace MoreMountains.InfiniteRunnerEngine
{
    public class ConsumeOnTouch : MonoBehaviour
    {
        public ParticleSystem particlesToPlay;
        public int pointValue = 10;

        // this function will be called when the object enters another trigger
        protected virtual void OnTriggerEnter2D(Collider2D other)
        {
            TriggerEnter(other.gameObject);
        }

        // this function will be called when the object enters another trigger
        protected virtual void OnTriggerEnter(Collider other)
        {
            TriggerEnter(other.gameObject);
        }

        protected virtual void TriggerEnter(GameObject collidingObject)
        {
            if (collidingObject.tag != "Player")
            {
                return;
            }

            LaneRunner character = collidingObject.GetComponent<LaneRunner>();

            if (character == null)
            {
                return;
            }
            // we make the player consume the object
            if (particlesToPlay)
                particlesToPlay.Play();

            // Needs a CapsuleCollider on this object, since the result of GetComponent is used
            // without a null check.
            GetComponent<CapsuleCollider>().enabled = false;
            Animator animator = GetComponentInChildren<Animator>();
            if (animator)
                MMAnimator.UpdateAnimatorBoolIfExists(animator, "Death_b", true);

            LevelManager.Instance.ConsumeObj(character,this.gameObject);

            GameManager.Instance.AddPoints (pointValue);
        }
        void OnEnable()
        {
            GetComponent<CapsuleCollider>().enabled = true;
        }
    }
}
