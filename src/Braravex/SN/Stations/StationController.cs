/*
 * Keeps one Station per StationType and tracks which one the player is in. Entering a station
 * fires its Enter trigger, updates the main view, turns GPS off, shows the minigame and raises
 * OnStationEntered; exiting reverses the GPS state and raises OnStationLeft. Completion is driven
 * by the questionnaire controller: when a questionnaire becomes fulfilled, the current station is
 * completed and its outro call scheduled. Then, if every station type's questionnaire is
 * fulfilled, OnAllStationsCompleted fires. Entering, exiting and completing go through
 * GameController.Self, so they need the game controller fully built.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using Braravex.Extensions;
using Braravex.QuestionnaireSystem.Model;
using Braravex.QuestionnaireSystem.Control;
using Braravex.Engine.Core;
using Braravex.SN.PhonecallSystem;
using Braravex.SN.Stations.Minigames;

namespace Braravex.SN.Stations
{
    public class StationController
    {
        #region Constructors
        public StationController()
        {
            minigameController = new MinigameController(this);
            questionnaireController = new QuestionnaireController();
            stations = new Dictionary<StationType, Station>();

			// The questionnaire controller registers against this station controller before this
			// class adds its own completion handler.
			questionnaireController.RegisterEventHandlers(this);
			questionnaireController.OnQuestionnaireStateChanged += HandleOnQuestionnaireStateChanged;
        }

        #endregion
        #region Events
        public event Action<Station> OnStationLoaded;
        public event Action<Station> OnStationEntered;
        public event Action<Station> OnStationLeft;
        public event Action<Station> OnStationCompleted;
        public event Action<StationController> OnAllStationsCompleted;
        #endregion
        #region Properties
        public MinigameController MinigameController { get { return minigameController; } }
        public QuestionnaireController QuestionnaireController { get { return questionnaireController; } }
        public Station CurrentStation { get { return currentStation; } }
        #endregion
        #region Methods
        /// <summary>
        /// Uses Dictionary.Add, so calling this twice throws on the duplicate StationType keys.
        /// </summary>
        public void LoadStations()
        {
            foreach (StationType currentStationType in StationType.ALL)
                AddStation(currentStationType);
        }

        public void EnterStation(StationType stationType)
        {
            // An unknown type throws KeyNotFoundException.
            Station station = stations[stationType];
            EnterStation(station);
        }

        public void EnterStation(Station station)
        {
			// Re-entering the current station skips the intro call and the Enter trigger but still
			// refreshes the view, GPS, minigame and event.
			if (station != currentStation)
			{
	            currentStation = station;

				// Show the intro phonecall (if a station is entered the first time)
				Phonecall phonecall;
				// The intro plays only on the first visit and only if the database has one for
				// this station type.
				if (station.GetCurrentState() == Station.State.Unvisited
				    && questionnaireController.QuestionnaireDB.TryGetIntroPhonecall(station.Type, out phonecall))
				{
    	            GameController.Self.ViewController.phonecallPanel.StartPhonecall(phonecall);
				}

				station.Fire (Station.Trigger.Enter);
			}

           	GameController.Self.ViewController.mainView.OnEnterStation(station);


           	// GPS stays off while inside a station; ExitStation turns it back on.
           	GameController.Self.LocationProvider.SetGPSActive(false);
           	
            minigameController.ShowMinigame(station.Minigame);
            
            if (OnStationEntered != null)
                OnStationEntered(station);
        }
        


        public void ExitStation()
        {
            if (currentStation == null)
            {
                UnityEngine.Debug.LogError("Can't exit station; currentStation is null!");
                return;
            }

            // Kept because currentStation is cleared before OnStationLeft, so listeners receive
            // the left station while CurrentStation already reads null.
            Station tempStation = currentStation;

            currentStation.Fire(Station.Trigger.Exit);
            currentStation = null;

			GameController.Self.LocationProvider.SetGPSActive(true);

            if (OnStationLeft != null)
                OnStationLeft(tempStation);
        }
        /// <summary>
        /// Only hides the minigame; currentStation and GPS are untouched.
        /// </summary>
        public void HideStation()
        {
            minigameController.HideMinigame();
        }

        private void CompleteStation()
        {
		    // Show the outro phonecall (if the station is completed)
		    Phonecall outroPhonecall = null;
		    QuestionnaireDB db = questionnaireController.QuestionnaireDB;
		    // The outro starts after the questionnaire-complete delay, while the Complete trigger
		    // and event below fire immediately.
		    if (db.TryGetOutroPhonecall(currentStation.Type, out outroPhonecall))
		    {
			    SlaveMB.Self.ExecuteDelayed(delegate {
				    GameController.Self.StartPhonecall(outroPhonecall);
				}, QuestionnaireController.QUESTIONNAIRE_COMPLETE_PHONECALL_DELAY_SECONDS);
		    }
		
		
            currentStation.Fire(Station.Trigger.Complete);
            if (OnStationCompleted != null)
                OnStationCompleted(currentStation);
			
			
			// Check if all stations are completed
			bool completedAll = this.stations
					 .Select(kvp => kvp.Key) // take list of stations
					 .Select(stationType => db.GetQuestionnaire(stationType)) // convert to list of questionnaires
					 .Select(questionnaire => db.GetQuestionnaireState(questionnaire)) // convert to list of booleans (indicating if questionnaires are fulfilled)
					 .All(state => (state == true)); // exam if ALL stations are completed
			
			// Covers every loaded station type, visited or not; All over an empty set is true, so
			// with no stations loaded this would fire.
			if (completedAll)
			{
				if (OnAllStationsCompleted != null)
					OnAllStationsCompleted(this);
			}
        }
        

        private void AddStation(StationType stationType)
        {
            Station station = new Station(this, stationType);
            stations.Add(stationType, station);

            if (OnStationLoaded != null)
                OnStationLoaded(station);
        }

        #endregion
        
        private MinigameController minigameController;
        private QuestionnaireController questionnaireController;
        private Dictionary<StationType, Station> stations;
        private Station currentStation;
        

		#region event handlers

		/// <summary>
		/// If the questionnaire of the currently open minigame is fulfilled, 
		/// then complete the station.
		/// </summary>
		private void HandleOnQuestionnaireStateChanged (QuestionnaireController controller, Questionnaire questionnaire, bool state)
		{
			if (!state)
				return;

			// Expects a current station; stations already Completed or NearbyCompleted are
			// skipped, so completion and its events happen once per station.
			if (currentStation.GetCurrentState() == Station.State.Completed || currentStation.GetCurrentState() == Station.State.NearbyCompleted)
				return;

			CompleteStation();
		}

		
		
		#endregion
    }
}
