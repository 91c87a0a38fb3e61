/*
 * Swings a Transform around its z axis on a sine wave and leaves the x and y Euler angles
 * unchanged. The angle is origin plus amplitude times the sine of elapsed time plus phase, divided
 * by interval. So interval stretches the period and phase shifts it by that many seconds. Update
 * advances only while Play is active. PauseAtOrigin asks for a stop the next time the swing passes
 * near origin, and StartWiggleCoroutine runs a separate timed wiggle inside a coroutine.
 */
using System.Collections;

using UnityEngine;

namespace Braravex.Unity.Engine.Animation
{
    public class RectTransformWiggleAnimator
    {
        #region Private Fields

        private Transform rectTransform;

        private float interval;

        private float amplitude;

        private float phase;

        private float origin;

        private bool isPlaying;

        private bool doPauseAtOrigin;

        private float timeElapsed;

        #endregion

        #region Public Methods

        public RectTransformWiggleAnimator(Transform rectTransform, float interval = 1.0F, float amplitude = 0.0F,
                float phase = 0.0F, float origin = 0.0F)
        {
            this.rectTransform = rectTransform;
            this.interval = interval;
            this.amplitude = amplitude;
            this.phase = phase;
            this.origin = origin;

            // Applies the starting angle at once, so the transform is posed before the first Play.
            this.UpdateRotation();
        }

        public void Update()
        {
            if (!isPlaying)
            {
                return;
            }

            this.timeElapsed += CustomTime.deltaTime;
            this.UpdateRotation();
        }

        #endregion

        #region Private Methods

        private void UpdateRotation()
        {
            // Example: an interval of 0.1 and an amplitude of 10 give a swing of plus or minus 10
            // degrees, repeating every 2π times 0.1 seconds, about 0.63 seconds.
            float rotation = this.origin + Mathf.Sin((this.timeElapsed + phase) / interval) * amplitude;

            // Being within one degree of origin counts as reaching it. The angle snaps to origin
            // exactly and playback pauses. timeElapsed is kept, so Play resumes from the same
            // point in the wave.
            if (this.doPauseAtOrigin && Mathf.Abs(rotation - this.origin) < 1.0F)
            {
                this.doPauseAtOrigin = false;
                rotation = this.origin;

                this.Pause();
            }

            rectTransform.eulerAngles = new Vector3(rectTransform.eulerAngles.x, rectTransform.eulerAngles.y, rotation);
        }

        #endregion

        #region Public Methods

        public void Play()
        {
            isPlaying = true;
        }

        public void Pause()
        {
            isPlaying = false;
        }

        public void PauseAtOrigin()
        {
            this.doPauseAtOrigin = true;
        }

        public IEnumerator StartWiggleCoroutine(float time)
        {
            // Keeps its own elapsed time, starting at 0, and ignores isPlaying, so it does not
            // disturb the timer that Update uses.
            float timeElapsed = 0.0F;

            while (timeElapsed < time)
            {
                timeElapsed += CustomTime.deltaTime;

                float rotation = this.origin + Mathf.Sin((timeElapsed + phase) / interval) * amplitude;
                this.rectTransform.eulerAngles = new Vector3(this.rectTransform.eulerAngles.x,
                        this.rectTransform.eulerAngles.y,
                        rotation);

                yield return null;
            }

            this.rectTransform.eulerAngles = new Vector3(this.rectTransform.eulerAngles.x,
                    this.rectTransform.eulerAngles.y,
                    this.origin);
        }

        #endregion
    }
}
