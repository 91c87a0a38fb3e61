/*
 * Tracks one station's visit progress with a Stateless state machine and raises events as the
 * player approaches, leaves and completes it. Callers drive it through Fire with Enter, Exit and
 * Complete, and Stateless throws for a trigger the current state does not permit. When built with
 * a controller, the constructor checks the questionnaire database and moves a finished station
 * straight to Completed.
 */
using System;
using System.Linq;
using Stateless;
using UnityEngine;
using Braravex.SN.Stations.Minigames;
using Braravex.QuestionnaireSystem.Model;
using Braravex.Engine.Core;

namespace Braravex.SN.Stations
{
	public class Station
	{
		public enum State
		{
			Unvisited,
			Nearby,
			Visited,
			Completed,
			NearbyCompleted
		}

		public enum Trigger
		{
			Enter,
			Exit,
			Complete,
			Deserialize_Complete
		}

		public event Action<Station> OnEnter;
		public event Action<Station> OnExit;
		public event Action<Station> OnComplete;

		private static readonly MinigameLibrary minigameLibrary = new MinigameLibrary();

		private readonly StateMachine<Station.State, Station.Trigger> stateMachine;

		private Minigame minigame;

		private StationType type;
		private bool inRange = false;

		public string Name { get { return type.Name; } }
		public Minigame Minigame { get { return minigame; } }
		public StationType Type { get { return type; } }

		public bool InRange
		{
			get
			{
				return inRange;
			}

			set
			{
				inRange = value;
			}
		}

		/// <summary>
		/// Without a controller, no saved completion is restored.
		/// </summary>
		public Station(StationType type) : this(null, type)
		{
		}

		public Station(StationController controller, StationType type)
		{
			// Nearby raises OnEnter on entry and OnExit on any exit, including the Complete
			// trigger, so completing while nearby raises OnExit and then OnComplete. Moving
			// between Completed and NearbyCompleted raises neither OnEnter nor OnExit.
			stateMachine = new StateMachine<Station.State, Station.Trigger>(State.Unvisited);

			// Unvisited
			stateMachine.Configure(State.Unvisited)
				.Permit(Trigger.Enter, State.Nearby)
				.Permit(Trigger.Deserialize_Complete, State.Completed);

			// Nearby
			stateMachine.Configure(State.Nearby)
				.Permit(Trigger.Exit, State.Visited)
				.Permit(Trigger.Complete, State.NearbyCompleted)
				.OnEntry(Enter)
				.OnExit(Exit);

			// Visited
			stateMachine.Configure(State.Visited)
				.Permit(Trigger.Enter, State.Nearby);

			// Completed
			stateMachine.Configure(State.Completed)
				.Permit(Trigger.Enter, State.NearbyCompleted)
				.OnEntryFrom(Trigger.Deserialize_Complete, Complete);

			// NearbyCompleted - Nearby - Completed
			stateMachine.Configure(State.NearbyCompleted)
				.Permit(Trigger.Exit, State.Completed)
				.OnEntryFrom(Trigger.Complete, Complete);

			this.type = type;
			// The minigame comes from one library shared by all stations.
			this.minigame = minigameLibrary.GetMinigame(type.MinigameId);

			if (controller != null)
			{
				Questionnaire tQuestionaire = controller.QuestionnaireController.QuestionnaireDB.GetQuestionnaire(this);
				bool tStationFinished = GameController.Self.StationController.QuestionnaireController.QuestionnaireDB.GetQuestionnaireState(tQuestionaire);
				if (tStationFinished)
				{
					// This fires inside the constructor, before anyone can subscribe, so the
					// OnComplete it causes reaches no handler and callers see only the Completed
					// state.
					stateMachine.Fire(Trigger.Deserialize_Complete);
					Debug.Log("STATION DESERIALIZED AS COMPLETE");
				}
			}
		}

		public State GetCurrentState()
		{
			return stateMachine.State;
		}

		public void Fire(Trigger trigger)
		{
			var oldState = stateMachine.State;
			stateMachine.Fire(trigger);

			Debug.Log("Station " + ToString() + ": Transition from " + oldState + " to " + stateMachine.State + " (Trigger: " + trigger + ")");
		}

		private void Complete()
		{
			if (OnComplete != null)
			{
				OnComplete(this);
			}
		}

		private void Enter()
		{
			if (OnEnter != null)
			{
				OnEnter(this);
			}
		}

		private void Exit()
		{
			if (OnExit != null)
			{
				OnExit(this);
			}
		}

		public override string ToString()
		{
			return string.Format("[Station: Name={0}]", Name);
		}

	}
}
