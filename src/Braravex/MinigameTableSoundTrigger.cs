/*
 * Plays a fixed audio clip whenever this object is clicked, at a pitch picked at random between
 * the inspector's minimum and maximum. Awake builds the clip and the range once, so each click
 * only samples a pitch.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using Braravex.Unity.Engine.Audio;

namespace Braravex
{
	public class MinigameTableSoundTrigger : MonoBehaviour, IPointerClickHandler
	{
		[SerializeField]
		private float minPitch = 1f;

		[SerializeField]
		private float maxPitch = 1f;

		[SerializeField]
		private AudioClip audioClip;

		private SoundClip soundClip;

		private floatRange pitchRange;
	
		private void Awake()
		{
			soundClip = new SoundClip(audioClip);
			pitchRange = new floatRange(minPitch, maxPitch);
		}

		public void OnPointerClick(PointerEventData eventData)
		{
			AudioController.Play(soundClip, pitchRange.GetRandom());
		}
	}
}
