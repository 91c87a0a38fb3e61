/*
 * Plays the closing sequence: panels on the scene's single Canvas fade in one after another, leaf
 * images slide away, the screen fades to black and MainScene is loaded. Start checks the Canvas,
 * lists the panels with how each one enters, and runs PlayAnimationCo as a coroutine; every fade
 * inside it is a LerpValue coroutine that it waits on, so the steps run strictly in sequence. With
 * the shown panel list and timings the whole run takes about 29 seconds.
 */
using Braravex.Extensions;
using Braravex.Unity.Engine.Audio;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Braravex.SN {
	public class EndingAnimationMB : MonoBehaviour {
		private const float PANEL_VISIBILITY_TIME = 3;
		private const float PANEL_FADE_TIME = 2;
		private const float INITIAL_DELAY = 2;
		private const float LEAF_ANIMATION_DURATION = 2;
		private const float PANEL_BLACK_FADE_TIME = 5;
		private const float END_DELAY = 3;

		private enum PanelAnimationType {
			ADD,
			REPLACE
		}

		/// <summary>
		/// Pairs a panel's CanvasGroup with how it enters: REPLACE fades out every panel still
		/// showing before it fades in, ADD fades in on top of them.
		/// </summary>
		private class PanelAnimation {
			private readonly CanvasGroup group;
			private readonly PanelAnimationType animationType;

			public PanelAnimation(CanvasGroup group, PanelAnimationType animationType) {
				this.group = group;
				this.animationType = animationType;
			}

			public PanelAnimationType AnimationType {
				get { return animationType; }
			}

			public Transform Transform {
				get { return group.transform; }
			}

			public void SetAlpha(float value) {
				group.alpha = value;
			}
		}

		// Use this for initialization
		private void Start() {
			var canvases = FindObjectsOfType<Canvas>();
			if (canvases.Length == 0) {
				throw new Exception("Couldn't find a Canvas in the Scene. Please make sure there's exactly 1 Canvas in the Scene.");
			}
			if (canvases.Length > 1) {
				throw new Exception("There is more than 1 Canvas in the Scene. Please make sure there's exactly 1 Canvas in the Scene.");
			}
			var canvas = canvases[0];

			var elements = new List<PanelAnimation> {
				new PanelAnimation(canvas.transform.FindComponent<CanvasGroup>("PnlLogo"), PanelAnimationType.REPLACE),
				new PanelAnimation(canvas.transform.FindComponent<CanvasGroup>("PnlThanksForPlaying"), PanelAnimationType.ADD),
				new PanelAnimation(canvas.transform.FindComponent<CanvasGroup>("PnlTheEnd"), PanelAnimationType.REPLACE)
			};
			StartCoroutine(PlayAnimationCo(canvas.transform, elements, false));

			AudioController.Play(new SoundClip("Jungle"));
		}

		private IEnumerator PlayAnimationCo(Transform root, List<PanelAnimation> elements, bool startFirstFullyVisible) {
			var images = root.FindComponents<SlidingImageMB>();
			foreach (var item in images) {
				item.OnShakeAnimationStart += HandleOnLeafShakeAnimationStart;
			}

			//Set all alphas to 0
			foreach (var element in elements) {
				element.SetAlpha(0);
				element.Transform.gameObject.SetActive(true);
			}

			var panelBlack = root.FindComponent<CanvasGroup>("PnlBlack");
			panelBlack.alpha = 0;

			// Either shows the first panel at once, or waits, fades it in and holds it like the
			// later panels.
			if (startFirstFullyVisible) {
				elements[0].SetAlpha(1);
				yield return new WaitForSeconds(INITIAL_DELAY);
			} else {
				yield return new WaitForSeconds(INITIAL_DELAY);
				yield return StartCoroutine(LerpValue(PANEL_FADE_TIME, 0, 1, x => elements[0].SetAlpha(x)));
				yield return new WaitForSeconds(PANEL_VISIBILITY_TIME);
			}

			// alphaQueue holds the panels shown and not yet faded out. For Logo, Thanks, TheEnd:
			// Thanks is ADD, so it fades in over Logo; TheEnd is REPLACE, so Logo and Thanks fade
			// out together, the queue is cleared, then TheEnd fades in. The first element's own
			// type is never read.
			var alphaQueue = new List<PanelAnimation>();
			for (var i = 0; i < elements.Count - 1; i++) {
				var topElement = elements[i];
				var bottomElement = elements[i + 1];

				alphaQueue.Add(topElement);
				if (bottomElement.AnimationType == PanelAnimationType.REPLACE) {
					yield return StartCoroutine(LerpValue(PANEL_FADE_TIME, 0, 1, x => {
						foreach (var item in alphaQueue) {
							item.SetAlpha(1 - x);
						}
					}));
					alphaQueue.Clear();
				}

				yield return StartCoroutine(LerpValue(PANEL_FADE_TIME, 0, 1, x => bottomElement.SetAlpha(x)));

				yield return new WaitForSeconds(PANEL_VISIBILITY_TIME);
			}

			foreach (var item in images) {
				item.StartSlideAnimation(LEAF_ANIMATION_DURATION);
			}

			// The leaf sound is scheduled one second into the slide, apart from this coroutine's
			// own waits.
			SlaveMB.Self.ExecuteDelayed(() => AudioController.Play(new SoundClip("Leaves1")), 1);

			yield return new WaitForSeconds(LEAF_ANIMATION_DURATION);
			yield return StartCoroutine(LerpValue(PANEL_BLACK_FADE_TIME, 0, 1, x => panelBlack.alpha = x));
			yield return new WaitForSeconds(END_DELAY);

			Application.LoadLevel("MainScene");
		}

		private void HandleOnLeafShakeAnimationStart(SlidingImageMB obj) {
		}

		/// <summary>
		/// Moves from startValue to endValue by the Time.time elapsed, one step per frame. Because
		/// the fraction is clamped, the loop ends only after a call with a fraction of 1, and the
		/// affector runs at least once.
		/// </summary>
		private IEnumerator LerpValue(float duration, float startValue, float endValue, Action<float> affector) {
			var startTime = Time.time;
			var endTime = startTime + duration;
			var prct = 0f;
			while (prct < 1) {
				var elapsed = Time.time - startTime;
				prct = Mathf.Clamp01(elapsed / duration);
				var value = startValue + prct * (endValue - startValue);
				affector(value);
				yield return new WaitForEndOfFrame();
			}
		}
	}
}
