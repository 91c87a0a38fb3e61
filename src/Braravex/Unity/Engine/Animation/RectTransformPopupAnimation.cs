/*
 * Makes a RectTransform pop up by collapsing both anchors onto the centre of its anchor rectangle
 * and then growing them back to their original values over a duration. The constructor captures
 * the original anchors as targets and collapses the element at once, so it stays collapsed until
 * Update, called every frame by the owner, moves counter past the delay. On completion the
 * callback receives the instance itself, so one handler can tell which popup finished.
 */
using System;

using UnityEngine;

namespace Braravex.Unity.Engine.Animation
{
    public class RectTransformPopupAnimation
    {
        #region Private Fields

        private RectTransform transform;
        private float duration;
        private float initialDelay;
        private float totalDuration;
        private Action<RectTransformPopupAnimation> onComplete;

        private float counter;
        private Vector2 anchorMinTarget;
        private Vector2 anchorMaxTarget;
        private Vector2 anchorOrigin;

        #endregion

        #region Public Methods

        public RectTransformPopupAnimation(RectTransform transform, float duration, float initialDelay = 0.0F,
                Action<RectTransformPopupAnimation> onComplete = null)
        {
            this.transform = transform;
            this.duration = duration;
            this.initialDelay = initialDelay;
            this.totalDuration = this.duration + this.initialDelay;
            this.onComplete = onComplete;

            this.anchorMinTarget = this.transform.anchorMin;
            this.anchorMaxTarget = this.transform.anchorMax;

            // Midpoint of the anchor rectangle. For anchorMin (0.2, 0.4) and anchorMax (0.6, 0.8)
            // it is (0.4, 0.6), and both anchors start there.
            this.anchorOrigin = new Vector2(
                    this.transform.anchorMin.x + (this.transform.anchorMax.x - this.transform.anchorMin.x) / 2,
                    this.transform.anchorMin.y + (this.transform.anchorMax.y - this.transform.anchorMin.y) / 2);

            this.transform.anchorMin = this.anchorOrigin;
            this.transform.anchorMax = this.anchorOrigin;
        }

        public void Update()
        {
            // Once counter has reached the delay plus the duration, the animation is over and
            // further calls do nothing.
            if (counter >= totalDuration)
            {
                return;
            }

            counter += CustomTime.deltaTime;

            if (counter < initialDelay)
            {
                return;
            }

            HandleTransformScaling();

            if (counter >= totalDuration)
            {
                OnComplete();
            }
        }

        public void EndInstantly()
        {
            // Jumps to the full-size anchors and moves counter to the end, so later Update calls
            // return at once.
            SetScaling(1.0F);
            counter = totalDuration;
            OnComplete();
        }

        #endregion

        #region Private Methods

        private void HandleTransformScaling()
        {
            // Example: with a delay of 0.5, a duration of 1 and a counter of 1.0, percentage is
            // 0.5, so each anchor sits halfway between the centre and its target.
            float percentage = Mathf.Clamp01((counter - initialDelay) / duration);
            SetScaling(percentage);
        }

        private void OnComplete()
        {
            if (onComplete != null)
            {
                onComplete(this);
            }
        }

        private void SetScaling(float percentage)
        {
            Vector2 curMin = Vector2.Lerp(anchorOrigin, anchorMinTarget, percentage);
            Vector2 curMax = Vector2.Lerp(anchorOrigin, anchorMaxTarget, percentage);

            this.transform.anchorMin = curMin;
            this.transform.anchorMax = curMax;
        }

        #endregion
    }
}
