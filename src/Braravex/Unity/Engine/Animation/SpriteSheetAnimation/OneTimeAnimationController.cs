/*
 * Pools three one-off sprite-sheet animations built from a prefab loaded from Resources.
 * PlayAnimation takes an idle instance from the queue, moves it to the active list and starts it
 * with Return as its completion callback, so finished instances go back to the queue on their own.
 * The owner must call Update every frame to advance all active animations.
 */
using System.Collections.Generic;

using UnityEngine;

namespace Braravex.Unity.Engine.Animation.SpriteSheetAnimation
{
    public class OneTimeAnimationController
    {
        #region Private Fields

        private const int POOLED_ANIMATION_COUNT = 3;

        private const string PREFAB_PATH = "LoadablePrefabs/Effects/OneTimeAnimation";

        private GameObject prefab;
        private List<OneTimeAnimation> activeAnimations;
        private Queue<OneTimeAnimation> pooledAnimations;

        #endregion

        #region Public Methods

        public OneTimeAnimationController()
        {
            // The prefab needs a SpriteRenderer, which each OneTimeAnimation reads when it is
            // built.
            prefab = Resources.Load<GameObject>(PREFAB_PATH);

            activeAnimations = new List<OneTimeAnimation>();
            pooledAnimations = new Queue<OneTimeAnimation>();

            for (int i = 0; i < POOLED_ANIMATION_COUNT; i++)
            {
                OneTimeAnimation animation = new OneTimeAnimation(prefab);
                pooledAnimations.Enqueue(animation);
            }
        }

        public void PlayAnimation(Vector3 worldPosition, Vector3 eulerAngles, SimpleAnimationType type)
        {
            // When all three instances are busy, the request is dropped without playing anything.
            if (pooledAnimations.Count == 0)
            {
                return;
            }

            OneTimeAnimation animation = pooledAnimations.Dequeue();
            activeAnimations.Add(animation);

            animation.Play(worldPosition, eulerAngles, type, Return);
        }

        public void Update()
        {
            // Backwards, so an animation that finishes and returns itself skips none after it.
            for (int i = activeAnimations.Count - 1; i >= 0; i--)
            {
                if (activeAnimations[i] != null)
                {
                    activeAnimations[i].Update();
                }
            }
        }

        public void Return(OneTimeAnimation animation)
        {
            activeAnimations.Remove(animation);
            pooledAnimations.Enqueue(animation);
        }

        #endregion
    }
}
