/*
 * Holds the fixed settings of a one-off sprite-sheet effect: frame time, sprites, rendering layer,
 * sorting order and scale. All sprites are loaded from a single Resources path when the instance
 * is built.
 */
using UnityEngine;

namespace Braravex.Unity.Engine.Animation.SpriteSheetAnimation
{
    public sealed class SimpleAnimationType
    {
        #region Public Fields

        public readonly float secondsPerFrame;

        public readonly Sprite[] sprites;

        /// <summary>
        /// layer is Unity name 
        /// </summary>
        public readonly string layer;

        public readonly int orderInLayer;

        public readonly float scale;

        #endregion

        #region Constructors

        private SimpleAnimationType(float secondsPerFrame, string spritePath, float scale, string layer = null,
                int orderInLayer = 0)
        {
            this.secondsPerFrame = secondsPerFrame;
            // The sprite order is the order Resources.LoadAll returns them in. An empty result
            // leaves the type with no frames.
            this.sprites = Resources.LoadAll<Sprite>(spritePath);
            this.layer = layer;
            this.orderInLayer = orderInLayer;
            this.scale = scale;
        }

        #endregion
    }
}
