/*
 * Maps game events to short sound effects. The constructor loads the questionnaire feedback clips.
 * RegisterEventHandlers creates the tap, paper-slide and paper-movement clips and subscribes to
 * questionnaire, minigame, station, map panel and score view events, all reached through
 * GameController.Self. It therefore needs that instance's StationController and ViewController to
 * exist first. Every clip is played through the static AudioController.
 */
using UnityEngine;
using Braravex.Unity.Engine.Audio;
using Braravex.Engine.Core;
using Braravex.QuestionnaireSystem.Model;
using Braravex.SN.Stations;
using Braravex.SN.Stations.Minigames;
using Braravex.QuestionnaireSystem.Control;
using Braravex.SN.IO;


namespace Braravex.SN
{
	/// <summary>
	/// Handles small sound effects for game activities, 
	/// like answering questions.
	/// </summary>
	public class SNAudioController
	{
		private readonly SoundClip sndOnSelectCorrectAnswer;
		private readonly SoundClip sndOnSelectWrongAnswer;
		private readonly SoundClip sndOnEraseWrongAnswer;
		private readonly SoundClip sndOnQuestionCorrect;
		private readonly SoundClip sndOnQuestionnaireCorrect;

		public SNAudioController()
		{			
			sndOnSelectCorrectAnswer = new SoundClip("Sound_question_complete");
			sndOnSelectWrongAnswer = new SoundClip("Pencil_check");
			sndOnEraseWrongAnswer = new SoundClip("Sound_Eraser_1");
			sndOnQuestionCorrect = new SoundClip("Sound_Complete");
			sndOnQuestionnaireCorrect = new SoundClip("Test");
		}



		public void RegisterEventHandlers(GameController gameController)
		{
			// These clips are captured by the anonymous handlers below; because the handlers are
			// anonymous, they cannot be unsubscribed individually later.
			SoundClip sndTap = new SoundClip("Tap");
			SoundClip sndOnQuestionSet = new SoundClip("Sound_Paperslide_1");
			SoundClip sndOnShowStation = new SoundClip("Sound_Paper_Movement");
			// A separate instance with the same clip name as the show sound.
			SoundClip sndOnHideStation = new SoundClip("Sound_Paper_Movement");

			GameController.Self.StationController.QuestionnaireController.OnAnswerStateChanged += HandleOnAnswerStateChanged;
			GameController.Self.StationController.QuestionnaireController.OnQuestionSet += delegate {
				AudioController.Play(sndOnQuestionSet);
			};
			GameController.Self.StationController.QuestionnaireController.OnQuestionStateChanged += HandleOnQuestionStateChanged;
			GameController.Self.StationController.QuestionnaireController.OnQuestionnaireStateChanged += HandleOnQuestionnaireStateChanged;

			GameController.Self.StationController.MinigameController.OnShowDetailView += delegate {
				AudioController.Play(sndTap);
			};
			GameController.Self.StationController.MinigameController.OnHideDetailView += delegate {
				AudioController.Play(sndTap);
			};



			GameController.Self.StationController.OnStationEntered += delegate {
				AudioController.Play(sndOnShowStation);
			};
			GameController.Self.StationController.OnStationLeft += delegate {
				AudioController.Play(sndOnHideStation);
			};


			GameController.Self.ViewController.mapPanel.OnBtnCenterLocationPressed += delegate {
				AudioController.Play(sndTap);
			};
			GameController.Self.ViewController.mapPanel.OnBtnShowScoreViewPressed += delegate {
				AudioController.Play(sndTap);
			};
			GameController.Self.ViewController.scoreView.OnBtnBackPressed += delegate {
				AudioController.Play(sndTap);
			};
		}


		/// <summary>
		/// Handlers
		/// </summary>

		private void HandleOnQuestionnaireStateChanged (QuestionnaireController controller, Questionnaire questionnaire, bool state)
		{
			// Only a change to fulfilled plays a sound; losing fulfillment is silent.
			if (!state)
				return;

			AudioController.Play (sndOnQuestionnaireCorrect);
		}


		private void HandleOnQuestionStateChanged (QuestionnaireController controller, Question question, bool state)
		{
			// Same rule as the questionnaire handler: only a question becoming correct plays a
			// sound.
			if (!state)
				return;

			AudioController.Play (sndOnQuestionCorrect);
		}


		private void HandleOnAnswerStateChanged (QuestionnaireController controller, Answer answer, bool state, bool isCorrectAnswer, bool isSelectedByUser)
		{
			// Changes not made by the player, such as programmatic resets, stay silent.
			if (!isSelectedByUser)
				return;

			if (state)
			{
				// Example: the player ticks a correct answer (state true, isCorrectAnswer true)
				// and hears the correct sound; ticking a wrong one (true, false) plays the pencil
				// sound; unticking any answer (state false) always plays the eraser.
				if (state == isCorrectAnswer)
					AudioController.Play(sndOnSelectCorrectAnswer);
				else
					AudioController.Play(sndOnSelectWrongAnswer);
			}
			else
			{
				AudioController.Play(sndOnEraseWrongAnswer);
			}
		}
	}
}
