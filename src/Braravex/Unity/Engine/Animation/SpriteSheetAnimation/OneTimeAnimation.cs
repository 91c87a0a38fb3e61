/*
 * Plays a sprite sequence once on its own instance of a prefab and hides the instance when done,
 * so one instance can be reused for many plays. The constructor instantiates the prefab inactive
 * and caches its SpriteRenderer. Play positions, rotates, scales and layers the instance from a
 * SimpleAnimationType and shows the first sprite. Update then steps through the sprites and, after
 * the last one, reports back through the callback.
 */
using System;

using UnityEngine;

namespace Braravex.Unity.Engine.Animation.SpriteSheetAnimation
{
    public class OneTimeAnimation
    {
        #region Private Fields

        private SimpleAnimationType type;
        private GameObject go;
        private SpriteRenderer renderer;
        private Action<OneTimeAnimation> onAnimationComplete;

        private int index;
        private float counter;

        #endregion

        #region Public Methods

        public OneTimeAnimation(GameObject prefab)
        {
            go = UnityEngine.Object.Instantiate(prefab);
            renderer = go.GetComponent<SpriteRenderer>();

            go.SetActive(false);
        }

        public void Play(Vector3 worldPosition, Vector3 eulerAngles, SimpleAnimationType type,
                Action<OneTimeAnimation> onAnimationComplete)
        {
            this.type = type;
            this.onAnimationComplete = onAnimationComplete;
            this.index = 0;
            this.counter = 0.0F;

            go.transform.position = worldPosition;

            // The first sprite is set before activation, so the object never shows a sprite left
            // over from a previous play. The type must have at least one sprite.
            UpdateSprite(this.index);

            go.SetActive(true);

            renderer.sortingOrder = type.orderInLayer;
            go.transform.localScale = Vector3.one * type.scale;

            if (!string.IsNullOrEmpty(type.layer))
            {
                go.layer = LayerMask.NameToLayer(type.layer);
            }

            go.transform.eulerAngles = eulerAngles;
        }

        #endregion

        #region Update Methods

        public void Update()
        {
            counter += CustomTime.deltaTime;

            // At most one frame advances per call, and the remainder is kept. With secondsPerFrame
            // at 0.05 and a 0.07 step, counter is 0.02 after the frame advances.
            if (counter > this.type.secondsPerFrame)
            {
                counter -= this.type.secondsPerFrame;
                NextFrame();
            }
        }

        private void NextFrame()
        {
            index++;

            if (index >= type.sprites.Length)
            {
                OnAnimationComplete();
            }
            else
            {
                UpdateSprite(index);
            }
        }

        #endregion

        #region Private Methods

        private void UpdateSprite(int index)
        {
            renderer.sprite = type.sprites[index];
        }

        private void OnAnimationComplete()
        {
            // The callback is invoked without a null check, so Play must be given one. The object
            // is hidden after the callback returns.
            onAnimationComplete(this);
            go.SetActive(false);
        }

        #endregion
    }
}
