/*
 * Spins a Transform around its z axis at a constant rate while playing, keeping the x and y Euler
 * angles. It starts playing as soon as it is constructed, and it uses Unity's Time.deltaTime
 * rather than CustomTime.
 */
using UnityEngine;

namespace Braravex
{
    public class TransformRotateAnimator
    {
        private readonly Transform transform;
        private readonly float degreesPerSecond;

        private bool isPlaying;

        public TransformRotateAnimator(Transform transform, float degreesPerSecond)
        {
            this.transform = transform;
            this.degreesPerSecond = degreesPerSecond;
            this.isPlaying = true;
        }

        public void Play()
        {
            this.isPlaying = true;
        }

        public void Stop()
        {
            this.isPlaying = false;
        }

        public void Update()
        {
            if (!isPlaying)
            {
                return;
            }

            float angleToSet = this.transform.eulerAngles.z;
            angleToSet += this.degreesPerSecond * Time.deltaTime;
            // Keeps the angle in range after a single step. For example, 350 degrees at 30 degrees
            // per second with a 0.5 second step gives 365, which becomes 5.
            if (angleToSet < 0.0F)
            {
                angleToSet += 360;
            }

            if (angleToSet > 360.0F)
            {
                angleToSet -= 360.0F;
            }

            this.transform.eulerAngles = new Vector3(
                    this.transform.eulerAngles.x,
                    this.transform.eulerAngles.y,
                    angleToSet);
        }
    }
}
