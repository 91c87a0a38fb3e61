/*
 * Moves a Transform in a straight line from a start position to a target position over a fixed
 * duration, after an optional delay. It works in world space, or in local space when localSpace is
 * set. Play records the state and sets the start position in that space. The owner must call Update
 * each frame, and progress is measured against CustomTime.time. When progress reaches 1, the
 * animator stops and calls the callback once.
 */
using System;

using UnityEngine;

namespace Braravex.Unity.Engine.Animation
{
    public class TransformMovementAnimator
    {
        #region Private Fields

        private Action onAnimationComplete;

        private bool isPlaying;

        private float animationStartTime;

        private Vector3 startPosition;

        private Vector3 targetPosition;

        private float animationDuration;

        private float initialDelay;

        private Transform transform;

        private bool localSpace;

        #endregion

        #region Public Methods

        public void Play(Transform transform, Vector3 targetPosition,
                float initialDelay, float animationDuration, Action onAnimationComplete, bool localSpace = false)
        {
            // Uses the transform's current position as the start, local when localSpace is set.
            Vector3 startPosition = localSpace ? transform.localPosition : transform.position;
            Play(transform, startPosition, targetPosition, initialDelay, animationDuration, onAnimationComplete, localSpace);
        }

        public void Play(Transform transform, Vector3 startPosition, Vector3 targetPosition, float initialDelay,
                float animationDuration, Action onAnimationComplete, bool localSpace = false)
        {
            this.transform = transform;

            isPlaying = true;
            this.onAnimationComplete = onAnimationComplete;
            this.startPosition = startPosition;
            this.targetPosition = targetPosition;
            this.animationDuration = animationDuration;
            this.initialDelay = initialDelay;
            this.animationStartTime = CustomTime.time + initialDelay;
            this.localSpace = localSpace;

            if (localSpace)
            {
                transform.localPosition = this.startPosition;
            }
            else
            {
                transform.position = this.startPosition;
            }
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
            // duration of 2, one second after the delay gives progress 0.5.
            float progress = Mathf.Clamp01(timeElapsed / animationDuration);

            Vector3 position = Vector3.Lerp(startPosition, targetPosition, progress);

            if (localSpace)
            {
                transform.localPosition = position;
            }
            else
            {
                transform.position = position;
            }

            // On the frame progress reaches 1, the target is written above, then completion runs.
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
