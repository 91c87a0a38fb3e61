/*
 * Table object that toggles a sound on click instead of opening a detail view. Each activation
 * plays a switch sound, then either starts the clip and a wiggle animation or stops both. The
 * clip's completion event clears the playing flag, so the next click starts the clip again. Init
 * must run before Update, which drives the animator.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using Braravex.Unity.Engine.Animation;
using Braravex.Unity.Engine.Audio;
using Braravex.Engine.Core;

namespace Braravex.SN.Stations.Minigames
{
	public class MinigameTableAudioObject : MinigameTableObject, IPointerClickHandler
	{
		public string SoundClipPath;
		public bool IsStoppable = true;

		private RectTransformWiggleAnimator wiggleAnimator;

		private SoundClip currentSoundClip;
		private SoundClip toggle;
		private bool isPlaying;

		public override void Init(Minigame minigame)
		{
			currentSoundClip = new SoundClip(SoundClipPath);
			toggle = new SoundClip("SWITCH_TOGGLE");
			base.Init(minigame);

			wiggleAnimator = new RectTransformWiggleAnimator(
				gameObject.transform,
				0.2f,
				1.5f,
				0,
				transform.eulerAngles.z
			);

			currentSoundClip.OnClipCompleted += CurrentSoundClip_OnClipCompleted;
		}

		protected override void HandleOnActivate()
		{
			AudioController.Play(toggle);

			if (!isPlaying)
			{
				if (IsStoppable)
				{
					// Registered with the shared stoppable-sound controller before playing, but
					// only when IsStoppable is set.
					GameController.Self.StoppableSoundController.StoppableSoundPlayed(currentSoundClip);
				}

				AudioController.Play(currentSoundClip);
				isPlaying = true;
				wiggleAnimator.Play();
			}
			else
			{
				AudioController.Stop(currentSoundClip);
				isPlaying = false;
				wiggleAnimator.PauseAtOrigin();
			}
		}

		private void Update()
		{
			wiggleAnimator.Update();
		}

		void CurrentSoundClip_OnClipCompleted()
		{
			if (isPlaying)
			{
				isPlaying = false;
				wiggleAnimator.PauseAtOrigin();
			}
		}
	}
}
