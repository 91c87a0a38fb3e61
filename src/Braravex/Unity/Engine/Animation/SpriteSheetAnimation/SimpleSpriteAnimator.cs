/*
 * Loops a sprite sequence on a SpriteRenderer at a fixed frame duration, wrapping back to the
 * first sprite after the last. SetAnimation must be called before Update, because Update indexes
 * the sprite array that SetAnimation supplies.
 */
using UnityEngine;

namespace Braravex.Unity.Engine.Animation.SpriteSheetAnimation
{
    public class SimpleSpriteAnimator
    {
        #region Private Fields

        private float frameDuration;

        private Sprite[] sprites;

        private SpriteRenderer target;

        private float timeSinceLastFrame;

        private int frameIndex;

        #endregion

        #region Public Methods

        public SimpleSpriteAnimator(float frameDuration, SpriteRenderer target)
        {
            this.frameDuration = frameDuration;
            this.target = target;
        }

        public void SetAnimation(Sprite[] animation)
        {
            // The frame index restarts at 0, but the time since the last frame is kept, so the
            // next frame change may come early.
            this.frameIndex = 0;
            sprites = animation;
            target.sprite = sprites[0];
        }

        public void Update()
        {
            timeSinceLastFrame += CustomTime.deltaTime;

            // At most one frame advances per call, and the leftover time carries over to the next
            // call.
            if (timeSinceLastFrame > frameDuration)
            {
                timeSinceLastFrame -= frameDuration;
                NextFrame();
            }
        }

        #endregion

        #region Private Methods

        private void NextFrame()
        {
            frameIndex++;

            if (frameIndex >= sprites.Length)
            {
                frameIndex = 0;
            }

            target.sprite = sprites[frameIndex];
        }

        #endregion
    }
}
