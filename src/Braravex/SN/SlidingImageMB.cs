/*
 * Moves a UI image in two modes. From Start until a slide begins, a looping coroutine jitters the
 * image around its start position. It waits three to five seconds at random, raises
 * OnShakeAnimationStart, sometimes plays a rustle sound, and then makes four or five moves to
 * random points within animationScale. StartSlideAnimation stops that loop and lerps the image
 * from where it is to the target over a duration that animationDepth adjusts: more depth means a
 * later start and a shorter slide. All instances share one static sound bank, which the first
 * Start to run fills.
 */
using System;
using System.Collections;
using Braravex.Unity.Engine;
using Braravex.Unity.Engine.Audio;
using UnityEngine;

namespace Braravex.SN {
    public class SlidingImageMB : MonoBehaviour {
        /// <summary>
        /// Seconds of start delay per unit of depth. Depth 2 gives a delay of 0.3 s.
        /// </summary>
        private const float DELAY_PER_DEPTH_RATIO = 0.15f;
        /// <summary>
        /// Fraction removed from the slide duration per unit of depth. Depth 2 with a 2 s duration
        /// gives 2 × (1 − 0.06) = 1.88 s. A depth of about 33.3 or more makes the duration zero or
        /// negative, so the loop is skipped and the image snaps to the target.
        /// </summary>
        private const float ANIMATION_MODIFIER_PER_DEPTH_RATIO = 0.03f;

        public event Action<SlidingImageMB> OnShakeAnimationStart;

        [Tooltip("Where should this Image move to?")]
        [SerializeField]
        public Transform targetTransform;
        [Tooltip("Controls initial delay and speed modifier of the animation, to give the illusion of depth.")]
        [SerializeField]
        private float animationDepth;
        /// <summary>
        /// Radius, in world units, of the random offset around startPosition used by each shake
        /// move.
        /// </summary>
        [SerializeField]
        private float animationScale = 25f;
        /// <summary>
        /// Distance per second that MoveTowards covers while shaking.
        /// </summary>
        [SerializeField]
        private float animationSpeed = 80f;

        private RectTransform rectTransform;
        /// <summary>
        /// Anchor for the shake offsets. The slide overwrites it with its own starting point, and
        /// the gizmos draw it.
        /// </summary>
        private Vector3 startPosition;
        private Coroutine shakeCoroutine;

        /// <summary>
        /// Static, so every instance shares it. It is null until the first Start runs.
        /// </summary>
        private static SoundClip[] sndBankLeavesRustle;
        private static SoundClip sndLeavesRustle {
            get {
                return sndBankLeavesRustle.Random();
            }
        }

        /// <summary>
        /// Falls back to the world origin when no target is assigned.
        /// </summary>
        private Vector3 TargetPosition {
            get {
                if(targetTransform == null) {
                    return Vector3.zero;
                }

                return targetTransform.position;
            }
        }

        /// <summary>
        /// The shake is stopped first so that two coroutines do not write the position in the same
        /// frame. The returned coroutine lets callers yield until the slide ends.
        /// </summary>
        public Coroutine StartSlideAnimation(float animationDuration) {
            Debug.Log("StartSlideAnimation: " + animationDuration);

            StopCoroutine(shakeCoroutine);

            return StartCoroutine(PlaySlideAnimationCo(animationDuration));
        }

        public void SetTarget(Transform targetTransform) {
            this.targetTransform = targetTransform;
        }

        private void Start() {
            if(sndBankLeavesRustle == null) {
                sndBankLeavesRustle = new SoundClip[] {
                    new SoundClip("Leaves1"),
                    new SoundClip("Leaves2"),
                    new SoundClip("Leaves3"),
                    new SoundClip("Leaves4"),
                    new SoundClip("Leaves5"),
                };
            }

            rectTransform = GetComponent<RectTransform>();
            // Captured before the shake starts so that the jitter centres on the placed position.
            startPosition = rectTransform.position;

            HandleOnStartLoading();
        }

        private void HandleOnStartLoading() {
            shakeCoroutine = StartCoroutine(DoShakeCo());
        }

        private IEnumerator DoShakeCo() {
            while(true) {
                // The float overload includes both ends, so the pause is anywhere from 3 to 5
                // seconds.
                float waitTime = UnityEngine.Random.Range(3f, 5f);
                yield return new WaitForSeconds(waitTime);

                if(OnShakeAnimationStart != null) {
                    OnShakeAnimationStart(this);
                }

                if(UnityEngine.Random.value < 0.5f) {
                    AudioController.Play(sndLeavesRustle);
                }

                // The int overload excludes its maximum, so there are 4 or 5 moves.
                int shakeCount = UnityEngine.Random.Range(4, 6);
                for(int i = 0; i < shakeCount; i++) {
                    Vector3 targetPosition = startPosition + (Vector3) UnityEngine.Random.insideUnitCircle * animationScale;
                    // A squared distance of 0.5 is a distance of about 0.71. MoveTowards never
                    // overshoots, so each move ends once the image is that close.
                    while(Vector3.SqrMagnitude(rectTransform.position - targetPosition) > 0.5f) {
                        rectTransform.position = Vector3.MoveTowards(rectTransform.position, targetPosition, animationSpeed * Time.deltaTime);
                        yield return null;
                    }
                }
            }
        }

        private IEnumerator PlaySlideAnimationCo(float animationDuration) {
            // The Vector2 cast drops z, so both the lerp and the positions it writes have z = 0.
            startPosition = (Vector2) rectTransform.position;

            yield return new WaitForSeconds(animationDepth * DELAY_PER_DEPTH_RATIO);

            float trueAnimationDuration = animationDuration * (1 - (animationDepth * ANIMATION_MODIFIER_PER_DEPTH_RATIO));

            float startTime = Time.time;
            float endTime = startTime + trueAnimationDuration;
            while(Time.time < endTime) {
                float progress = Mathf.Clamp01((Time.time - startTime) / trueAnimationDuration);
                Vector2 position = Vector2.Lerp(startPosition, TargetPosition, progress);
                rectTransform.position = position;

                yield return null;
            }

            // Snaps to the exact target, because the last frame of the loop can end with progress
            // below 1.
            rectTransform.position = TargetPosition;
        }

        /// <summary>
        /// Red marks the start, green the target, and a white line joins them. While playing, a
        /// white sphere also marks the current position, and the start is the stored anchor rather
        /// than the transform's position.
        /// </summary>
        private void OnDrawGizmos() {
            Vector3 realStartPosition = transform.position;
            if(Application.isPlaying) {
                realStartPosition = startPosition;

                Vector3 currentPosition = rectTransform.position;

                Gizmos.color = Color.white;
                Gizmos.DrawSphere(currentPosition, 10);
            }

            Gizmos.color = Color.red;
            Gizmos.DrawSphere(realStartPosition, 10);

            Gizmos.color = Color.green;
            Gizmos.DrawSphere(TargetPosition, 10);

            Gizmos.color = Color.white;
            Gizmos.DrawLine(realStartPosition, TargetPosition);
        }
    }
}
