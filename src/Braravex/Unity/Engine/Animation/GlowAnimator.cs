/*
 * Pulses a SpriteRenderer's colour between glowMin and glowMax every frame, following a sine of
 * CustomTime.time.
 */
using UnityEngine;

namespace Braravex.Unity.Engine.Animation
{
    public class GlowAnimator : MonoBehaviour
    {
        #region Private Fields

        private const float GLOW_INTERVAL = 0.2F;

        private SpriteRenderer spriteRenderer;

        #endregion

        #region Public Fields

        public Color32 glowMin;

        public Color32 glowMax;

        #endregion

        #region Update Methods

        private void Start()
        {
            // Cached once, so the object must have a SpriteRenderer when Start runs.
            spriteRenderer = GetComponent<SpriteRenderer>();
        }

        private void Update()
        {
            UpdateGlow();
        }

        private void UpdateGlow()
        {
            // Maps the sine into the range 0 to 1. Dividing time by 0.2 gives one full pulse every
            // 2π times 0.2 seconds, about 1.26 seconds.
            float curTimeInInterval = 0.5F + Mathf.Sin(CustomTime.time / GLOW_INTERVAL) * 0.5F;
            Color32 glowColor = Color32.Lerp(glowMin, glowMax, curTimeInInterval);
            spriteRenderer.color = glowColor;
        }

        #endregion
    }
}
