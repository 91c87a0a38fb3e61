/*
 * Moves a RectTransform by interpolating its anchorMin and anchorMax in a straight line from start
 * values to target values over a fixed duration, after an optional delay. Play stores the
 * animation state, and the owner must call Update every frame to advance it. Progress is measured
 * against CustomTime.time from a start time fixed at Play, so the frame rate does not change the
 * timing. When progress reaches 1, the animator stops itself and runs the completion callback
 * once.
 */
using System;

using UnityEngine;

namespace Braravex.Unity.Engine.Animation
{
    public class RectTransformMovementAnimator
    {
        #region Private Fields

        private Action onAnimationComplete;

        private bool isPlaying;

        private float animationStartTime;

        private Vector2 startAnchorMin;

        private Vector2 startAnchorMax;

        private Vector2 targetAnchorMin;

        private Vector2 targetAnchorMax;

        private float animationDuration;

        private float initialDelay;

        private RectTransform rectTransform;

        #endregion

        #region Public Methods

        /// <summary>
        /// Starts from the anchors the RectTransform has right now, so calling it partway through
        /// another animation continues from the current position.
        /// </summary>
        public void Play(RectTransform rectTransform, Vector2 targetAnchorMin, Vector2 targetAnchorMax,
                float initialDelay, float animationDuration, Action onAnimationComplete)
        {
            Vector2 startAnchorMin = rectTransform.anchorMin;
            Vector2 startAnchorMax = rectTransform.anchorMax;

            Play(
                    rectTransform: rectTransform,
                    startAnchorMin: startAnchorMin,
                    startAnchorMax: startAnchorMax,
                    targetAnchorMin: targetAnchorMin,
                    targetAnchorMax: targetAnchorMax,
                    initialDelay: initialDelay,
                    animationDuration: animationDuration,
                    onAnimationComplete: onAnimationComplete);
        }

        public void Play(RectTransform rectTransform,
                Vector2 startAnchorMin, Vector2 startAnchorMax,
                Vector2 targetAnchorMin, Vector2 targetAnchorMax, float initialDelay, float animationDuration,
                Action onAnimationComplete)
        {
            this.rectTransform = rectTransform;

            isPlaying = true;
            this.onAnimationComplete = onAnimationComplete;
            this.startAnchorMin = startAnchorMin;
            this.startAnchorMax = startAnchorMax;
            this.targetAnchorMin = targetAnchorMin;
            this.targetAnchorMax = targetAnchorMax;
            this.animationDuration = animationDuration;
            this.initialDelay = initialDelay;
            // The start time includes the delay. Until the delay passes, elapsed time is negative,
            // progress clamps to 0 and Update keeps writing the start anchors. Example: with a
            // delay of 0.5 and a duration of 2, progress is 0.5 at 1.5 seconds after Play.
            this.animationStartTime = CustomTime.time + initialDelay;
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
            float progress = Mathf.Clamp01(timeElapsed / animationDuration);

            Vector2 anchorMin = Vector2.Lerp(startAnchorMin, targetAnchorMin, progress);
            Vector2 anchorMax = Vector2.Lerp(startAnchorMax, targetAnchorMax, progress);

            rectTransform.anchorMin = anchorMin;
            rectTransform.anchorMax = anchorMax;

            // Because of Clamp01, this exact comparison is true as soon as elapsed time reaches
            // the duration, so the target anchors are written on the last frame before completion.
            if (progress == 1.0F)
            {
                OnAnimationComplete();
            }
        }

        private void OnAnimationComplete()
        {
            // Cleared before the callback runs, so the callback can call Play again to chain
            // another animation without that animation being stopped.
            isPlaying = false;

            if (onAnimationComplete != null)
            {
                onAnimationComplete();
            }
        }

        #endregion
    }
}
