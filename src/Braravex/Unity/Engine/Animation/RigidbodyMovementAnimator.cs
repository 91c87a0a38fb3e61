/*
 * Moves a Rigidbody in a straight line from a start position to a target position over a fixed
 * duration, after an optional delay, by writing Rigidbody.position directly on each Update. Play
 * records the state and places the body at the start. The owner must call Update every frame, and
 * progress is measured against CustomTime.time. When progress reaches 1, the animator stops and
 * invokes the callback once.
 */
using System;

using UnityEngine;

namespace Braravex.Unity.Engine.Animation
{
    public class RigidbodyMovementAnimator
    {
        #region Private Fields

        private Action onAnimationComplete;

        private bool isPlaying;

        private float animationStartTime;

        private Vector3 startPosition;

        private Vector3 targetPosition;

        private float animationDuration;

        private float initialDelay;

        private Rigidbody rigidbody;

        private bool localSpace;

        #endregion

        #region Public Methods

        public void Play(Rigidbody rigidbody, Vector3 targetPosition,
                float initialDelay, float animationDuration, Action onAnimationComplete)
        {
            // Uses the body's current position as the start, so the animation begins where the
            // body already is.
            Vector3 startPosition = rigidbody.position;
            Play(rigidbody, startPosition, targetPosition, initialDelay, animationDuration, onAnimationComplete);
        }

        public void Play(Rigidbody rigidbody, Vector3 startPosition, Vector3 targetPosition, float initialDelay,
                float animationDuration, Action onAnimationComplete)
        {
            this.rigidbody = rigidbody;

            isPlaying = true;
            this.onAnimationComplete = onAnimationComplete;
            this.startPosition = startPosition;
            this.targetPosition = targetPosition;
            this.animationDuration = animationDuration;
            this.initialDelay = initialDelay;
            this.animationStartTime = CustomTime.time + initialDelay;
            // Placing the body at the start here means it waits there during the delay instead of
            // keeping its old position.
            this.rigidbody.position = this.startPosition;
        }

        public void Update()
        {
            if (!isPlaying)
            {
                return;
            }

            UpdateAnimation();
        }

        #endregion

        #region Private Methods

        private void UpdateAnimation()
        {
            float timeElapsed = CustomTime.time - animationStartTime;
            // Before the delay ends, elapsed time is negative and progress clamps to 0. With a
            // duration of 2, one second after the delay gives progress 0.5, halfway to the target.
            float progress = Mathf.Clamp01(timeElapsed / animationDuration);

            Vector3 position = Vector3.Lerp(startPosition, targetPosition, progress);

            rigidbody.position = position;

            if (progress == 1.0F)
            {
                OnAnimationComplete();
            }
        }

        private void OnAnimationComplete()
        {
            // Cleared before the callback, so the callback can start a new Play.
            isPlaying = false;

            if (onAnimationComplete != null)
            {
                onAnimationComplete();
            }
        }

        #endregion
    }
}
