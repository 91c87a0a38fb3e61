/*
 * Runs the loading screen animation. On Awake it subscribes to the AppInitializerMB found in the
 * scene, collects the child SlidingImageMB plant widgets, the fade image and the logo panel, and
 * starts the ambient sound. When the initializer reports that the level is loaded, a coroutine
 * starts every plant slide at once and waits out the fixed durations. It then asks the initializer
 * to activate the scene. With the constants as set, activation follows the load event after about
 * two seconds plus a few frames.
 */
using System.Collections;
using Braravex.Extensions;
using Braravex.Unity.Engine;
using Braravex.Unity.Engine.Audio;
using UnityEngine;
using UnityEngine.UI;

namespace Braravex.SN {
    public class LoadingViewMB : MonoBehaviour {
        private const float LOADED_ANIMATION_DURATION = 2f;
        private const float PLANTS_ANIMATION_DURATION = 2f;
        private const float WAIT_BETWEEN_PLANTS_AND_TITLE_ANIMATION_DURATION = 0f;
        private const float TITLE_ANIMATION_DURATION = 0f;
        private const float WAIT_BETWEEN_TITLE_AND_FADE_ANIMATION_DURATION = 0f;
        private const float FADE_ANIMATION_DURATION = 0f;

        private SlidingImageMB[] plantImageWidgets;
        private Image imgFade;
        private RectTransform pnlLogo;

        private bool isLoaded;

        private void Awake() {
            // A scene object with exactly this name and an AppInitializerMB component must exist
            // by the time Awake runs, because the event hookups depend on it.
            AppInitializerMB appInitializerMB = GameObject.Find("ApplicationInitialization").GetComponent<AppInitializerMB>();
            appInitializerMB.OnProgressUpdated += HandleOnProgressUpdated;
            appInitializerMB.OnLevelLoaded += HandleOnLevelLoaded;
            appInitializerMB.OnLevelActivated += HandleOnLevelActivated;

            plantImageWidgets = transform.FindComponents<SlidingImageMB>(null);
            imgFade = transform.FindComponent<Image>("ImgFade");
            pnlLogo = transform.FindComponent<RectTransform>("PnlLogo");

            // Alpha zero makes the fade overlay start fully transparent.
            imgFade.color = new Color(0f, 0f, 0f, 0f);

            AudioController.Play(new SoundClip("Jungle"));
        }

        private void Update() {

        }

        private void HandleOnProgressUpdated(AppInitializerMB initMB, float progress) {

        }

        private void HandleOnLevelLoaded(AppInitializerMB initMB) {
            isLoaded = true;

            // The initializer is passed along so the coroutine can call ActivateScene on the same
            // instance that raised the event.
            StartCoroutine(PlayAnimationCo(initMB));
        }

        private void HandleOnLevelActivated(AppInitializerMB initMB) {

        }

        private IEnumerator PlayAnimationCo(AppInitializerMB initMB) {
            // The slides start together, and each widget adds its own depth-based delay and speed
            // change.
            foreach(SlidingImageMB plantImageWidget in plantImageWidgets) {
                plantImageWidget.StartSlideAnimation(PLANTS_ANIMATION_DURATION);
            }

            AudioController.Play(new SoundClip("Leaves1"));

            // This wait covers only the base duration, so widgets with a positive depth can still
            // be moving afterwards: depth 5 waits 0.75 s, then slides for 2 × (1 − 0.15) = 1.7 s,
            // and ends at 2.45 s.
            yield return new WaitForSeconds(PLANTS_ANIMATION_DURATION);

            yield return new WaitForSeconds(WAIT_BETWEEN_PLANTS_AND_TITLE_ANIMATION_DURATION);

            float startTime = Time.time;
            float endTime = startTime;
            while(Time.time < endTime) {
                float progress = Mathf.Clamp01((Time.time - startTime) / TITLE_ANIMATION_DURATION);

                yield return null;
            }

            yield return new WaitForSeconds(WAIT_BETWEEN_TITLE_AND_FADE_ANIMATION_DURATION);

            startTime = Time.time;
            endTime = startTime;
            while(Time.time < endTime) {
                float progress = Mathf.Clamp01((Time.time - startTime) / FADE_ANIMATION_DURATION);

                yield return null;
            }

            // Hands control back to the initializer, which activates the loaded scene and skips
            // its own delay after loading.
            initMB.ActivateScene(doSkipDelayAfterLoading: true);
        }
    }
}
