/*
 * Checks stations through the UI and the questionnaire database. Covered are entering by marker,
 * intros, tabs, ticks and their reactions, completion, leaving, and the station state machine.
 * Begin brings each game past its intro and GPS check. EndCalls clicks through every call until
 * two seconds pass with nothing to click. Answer, Tab, Checkbox and Ticked find an answer's
 * controls through the parent of its text. Marker labels differ from station numbers: STN_NAME_7
 * opens S5 and STN_NAME_10 opens S8.
 */
using System;
using System.IO;
using System.Linq;
using Braravex.Engine.Core;
using Braravex.Extensions;
using Braravex.QuestionnaireSystem.Model;
using Braravex.SN.Stations;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class StationTests
{
	[Fact]
	public void EnteringAStationFirstPlaysItsIntroOnceAndShowsItsQuestionnaire()
	{
		Begin();
		Program.TapMarker("STN_NAME_7");
		Program.Wait(3);

		Assert.Equal("S5_INTRO_DIALOGUE1", TestGame.Text("TxtBody"));
		Assert.NotNull(Program.FindActive("BtnAbandon"));
		Assert.NotNull(Program.FindActive("PnlMinigameTop"));
		Assert.Null(Program.FindText("MAP_TAB_WC"));
		string[] screen = Program.Screen();
		foreach (string entry in new[] { "TxtHeader: S5_Q1_T", "TxtHeader: PLACEHOLDER", "TxtQuestion: S5_Q1",
			"TxtAnswer: S5_Q1_A1_C", "TxtAnswer: S5_Q1_A3", "PnlTrivia(Clone): S5_Q1_DYK1" })
			Assert.Contains(entry, screen);
		Assert.NotNull(Program.FindActive("PnlShowImprintButton(Clone)"));

		EndCalls();
		// Entering again after the intro, and again after abandoning, logs no intro text; the
		// station stays Nearby.
		Assert.DoesNotContain("S5_INTRO_DIALOGUE", TestGame.Logged(() => Program.TapMarker("STN_NAME_7")));
		Assert.Equal(Station.State.Nearby, GameController.Self.StationController.CurrentStation.GetCurrentState());
		TestGame.Click("BtnAbandon");
		Program.Wait(2);
		Assert.DoesNotContain("S5_INTRO_DIALOGUE", TestGame.Logged(() => { Program.TapMarker("STN_NAME_7"); EndCalls(); }));
	}

	[Fact]
	public void TabsSwitchTheQuestionAndTheImprintOpensOnThePostit()
	{
		Begin();
		Program.TapMarker("STN_NAME_1");
		// Clicking a tab switches the question and its answers; the postit button opens the
		// imprint and BtnClose hides it.
		Assert.True(Simulator.Click(Tab("S1_Q3_T")));
		Program.Wait(0.1f);

		Assert.Equal("S1_Q3", TestGame.Text("TxtQuestion"));
		Assert.NotNull(Program.FindText("S1_Q3_A3_C"));
		Assert.Null(Program.FindText("S1_Q1_A1_C"));

		TestGame.Click("PnlShowImprintButton(Clone)");
		Assert.Equal("IMPRINT_BODY", TestGame.Text("TxtContent"));
		TestGame.Click("BtnClose");
		Assert.Null(Program.FindActive("PnlScrollContentPostit"));
	}

	[Fact]
	public void TicksOfAMultipleChoiceQuestionAreSavedAtOnce()
	{
		Begin();
		Program.TapMarker("STN_NAME_1");
		Simulator.Click(Tab("S1_Q4_T"));
		Simulator.Click(Checkbox("S1_Q4_A1_C"));
		Simulator.Click(Program.FindText("S1_Q4_A2_C"));
		Simulator.Click(Program.FindText("S1_Q4_A3_C"));
		// Clicking either the checkbox or the answer's text toggles the tick.
		Program.Wait(0.5f);
		Assert.True(Ticked("S1_Q4_A1_C") && Ticked("S1_Q4_A2_C") && Ticked("S1_Q4_A3_C"));
		Simulator.Click(Checkbox("S1_Q4_A3_C"));
		Program.Wait(0.5f);
		Assert.False(Ticked("S1_Q4_A3_C"));

		// After a restart the database still holds the ticks, so each change was saved at once.
		TestGame.Start(clearSaves: false);
		Assert.True(Db.GetAnswerState(Answer("S1_Q4_A1_C")) && Db.GetAnswerState(Answer("S1_Q4_A2_C")));
		Assert.False(Db.GetAnswerState(Answer("S1_Q4_A3_C")));
	}

	[Fact]
	public void AWrongTickPlaysItsReactionAndIsErasedAndSingleChoiceKeepsOneTick()
	{
		Begin();
		Program.TapMarker("STN_NAME_1");
		EndCalls();
		// In a single-choice question, ticking A3 after A2 removes A2's tick both on screen and in
		// the database.
		Simulator.Click(Program.FindText("S1_Q1_A2"));
		Simulator.Click(Checkbox("S1_Q1_A3"));
		Program.Wait(0.3f);
		Assert.False(Ticked("S1_Q1_A2") || Db.GetAnswerState(Answer("S1_Q1_A2")));
		Assert.True(Ticked("S1_Q1_A3") && Db.GetAnswerState(Answer("S1_Q1_A3")));

		Program.Wait(3);
		// After 3 s the wrong tick is erased from both, and a reaction call is showing.
		Assert.False(Ticked("S1_Q1_A3") || Db.GetAnswerState(Answer("S1_Q1_A3")));
		Assert.Equal("S1_Q1_A2_REACTION", TestGame.Text("TxtBody"));
	}

	[Fact]
	public void ARightTickPlaysAReactionAndASolvedQuestionIsTickedAndLocked()
	{
		Begin();
		Program.TapMarker("STN_NAME_1");
		EndCalls();
		Simulator.Click(Checkbox("S1_Q1_A1_C"));
		Program.Wait(3);

		Assert.Equal("S1_Q1_A1_REACTION1", TestGame.Text("TxtBody"));
		// A right answer solves the question: a checkmark goes before its header, and the other
		// answers refuse clicks and stay unticked.
		Assert.NotNull(Program.FindText(UnicodeCharacters.CHECKMARK + " S1_Q1_T"));
		Assert.False(Simulator.Click(Checkbox("S1_Q1_A2")));
		Assert.False(Db.GetAnswerState(Answer("S1_Q1_A2")));

		EndCalls();
		Simulator.Click(Tab("S1_Q3_T"));
		Simulator.Click(Checkbox("S1_Q3_A3_C"));
		Program.Wait(3);
		// An answer without its own reaction gets a generic positive one.
		Assert.StartsWith("GENERIC_REACTION_POSITIVE_", TestGame.Text("TxtBody"));
	}

	[Fact]
	public void SolvingEveryQuestionCompletesTheStationAndTheReplayButtonPlaysIntroThenOutro()
	{
		Begin();
		Program.TapMarker("STN_NAME_10");
		EndCalls();
		OnlineMapsMarker marker = OnlineMaps.instance.markers.Find(m => m.label == "STN_NAME_10");
		TestGame.Click("BtnPhonecall");
		Program.Wait(3);
		Assert.Equal("S8_INTRO_DIALOGUE1", TestGame.Text("TxtBody"));
		EndCalls();
		// Before completion BtnPhonecall replays the intro and the marker shows the incomplete
		// texture.
		Assert.Same(StationType.STATION_8.MarkerType.TextureIncomplete, marker.texture);

		Simulator.Click(Checkbox("S8_Q1_A1"));
		Simulator.Click(Checkbox("S8_Q1_A3_C"));
		Simulator.Click(Checkbox("S8_Q1_A4_C"));
		// With the wrong A1 also ticked, completion waits: the station stays Nearby until the 2 s
		// wait, and only then are the checkmark and the completed marker shown.
		Assert.Equal(Station.State.Nearby, GameController.Self.StationController.CurrentStation.GetCurrentState());
		Assert.Null(Program.FindText(UnicodeCharacters.CHECKMARK + " S8_Q1_T"));
		Program.Wait(2);
		Assert.Equal(Station.State.NearbyCompleted, GameController.Self.StationController.CurrentStation.GetCurrentState());
		Assert.NotNull(Program.FindText(UnicodeCharacters.CHECKMARK + " S8_Q1_T"));
		Assert.Same(StationType.STATION_8.MarkerType.TextureComplete, marker.texture);
		// Completion grows the tree to 1 and queues the outro, which BtnPhonecall replays from
		// then on.
		Assert.Equal(1, GameController.Self.ProgressTracker.TreeGrowthLevel);
		Assert.Contains("S8_OUTRO_DIALOGUE1", Calls());

		TestGame.Click("BtnPhonecall");
		Program.Wait(3);
		Assert.Equal("S8_OUTRO_DIALOGUE1", TestGame.Text("TxtBody"));
	}

	[Fact]
	public void AnAnswerChangeInACompletedStationDoesNotCompleteItAgain()
	{
		Begin();
		SolveStation8();

		string log = TestGame.Logged(() =>
		{
			// Unticking and reticking a right answer in a completed station logs no error, leaves
			// it completed and plays no outro again.
			Simulator.Click(Program.FindText("S8_Q1_A4_C"));
			Simulator.Click(Program.FindText("S8_Q1_A4_C"));
			Program.Wait(1);
		});
		Assert.DoesNotContain("Error", log);
		Assert.Equal(Station.State.NearbyCompleted, GameController.Self.StationController.CurrentStation.GetCurrentState());
		Assert.DoesNotContain("S8_OUTRO_DIALOGUE1", Calls());
	}

	[Fact]
	public void LeavingShowsTheMapAndCompletionIsRestoredAtTheNextStart()
	{
		Begin();
		SolveStation8();
		TestGame.Click("BtnAbandon");
		Program.Wait(2);

		// Leaving hides the station controls, shows the map and clears the current station.
		Assert.Null(Program.FindActive("BtnAbandon"));
		Assert.Null(Program.FindActive("PnlMinigameTop"));
		Assert.NotNull(Program.FindText("MAP_TAB_WC"));
		Assert.Null(GameController.Self.StationController.CurrentStation);
		Assert.Equal("MainScene", Simulator.CurrentScene);

		// After a restart the marker and the station state still show completion.
		TestGame.Start(clearSaves: false);
		OnlineMapsMarker marker = OnlineMaps.instance.markers.Find(m => m.label == "STN_NAME_10");
		Assert.Same(StationType.STATION_8.MarkerType.TextureComplete, marker.texture);
		Program.TapMarker("STN_NAME_10");
		Assert.Equal(Station.State.NearbyCompleted, GameController.Self.StationController.CurrentStation.GetCurrentState());
	}

	[Fact]
	public void LeavingTheLastCompletedStationLoadsTheEndingScene()
	{
		Begin();
		// Every answer outside station 8 is set to its correctness, so all other questionnaires
		// are solved; leaving once station 8 is solved loads the ending scene.
		foreach (Answer answer in Db.GetAnswerStates().Keys.Where(a => !a.UID.StartsWith("S8_")))
			Db.SetAnswerState(answer, answer.IsCorrect);
		SolveStation8();
		TestGame.Click("BtnAbandon");
		Program.Wait(1.5f);

		Assert.Equal("EndingScene", Simulator.CurrentScene);
	}

	[Fact]
	public void StationStatesFollowEnterExitAndComplete()
	{
		Station station = new Station(StationType.STATION_1);
		string events = "";
		station.OnEnter += s => events += "enter ";
		station.OnExit += s => events += "exit ";
		station.OnComplete += s => events += "complete ";
		// The event string holds five entries for the seven fires, so not every trigger raises an
		// event.
		foreach (Station.Trigger trigger in new[] { Station.Trigger.Enter, Station.Trigger.Exit, Station.Trigger.Enter, Station.Trigger.Complete })
			station.Fire(trigger);
		Assert.Equal(Station.State.NearbyCompleted, station.GetCurrentState());
		// Complete from NearbyCompleted is not allowed and throws. Exit leads to Completed, and
		// Enter from there returns to NearbyCompleted.
		Assert.Throws<InvalidOperationException>(() => station.Fire(Station.Trigger.Complete));
		station.Fire(Station.Trigger.Exit);
		Assert.Equal(Station.State.Completed, station.GetCurrentState());
		station.Fire(Station.Trigger.Enter);
		Assert.Equal(Station.State.NearbyCompleted, station.GetCurrentState());
		Assert.Equal("enter exit enter exit complete ", events);

		Station saved = new Station(StationType.STATION_2);
		// Deserialize_Complete goes straight to Completed.
		saved.Fire(Station.Trigger.Deserialize_Complete);
		Assert.Equal(Station.State.Completed, saved.GetCurrentState());
	}

	[Fact]
	public void QuestionnaireDBCountsStatesAndQuestionTypes()
	{
		TestGame.Start();
		// Eight questionnaires hold 18 questions in all; station 8's first question is multiple
		// choice.
		Assert.Equal(8, Db.QuestionnaireCount);
		Assert.Equal(18, Db.QuestionCount);
		Questionnaire questionnaire = Db.GetQuestionnaire(StationType.STATION_8);
		Question question = Db.GetQuestions(questionnaire)[0];
		Assert.Equal(QuestionType.MULTIPLE_CHOICE, Db.GetQuestionType(question));
		Assert.Equal(QuestionType.SINGLE_CHOICE, Db.GetQuestionType(Db.GetQuestion(Answer("S1_Q1_A1_C"))));
		Assert.Equal(new[] { "S1_Q1_T", "S1_Q2_T", "S1_Q3_T", "S1_Q4_T" },
			Db.GetQuestions(Db.GetQuestionnaire(StationType.STATION_1)).Select(q => q.Header));

		Db.SetAnswerState(Answer("S8_Q1_A3_C"), true);
		// One of the two right ticks does not solve the question. A wrong tick on top lowers
		// CorrectAnswerCount by one and unsolves the questionnaire. Removing it solves both again.
		Assert.False(Db.GetQuestionState(question));
		Db.SetAnswerState(Answer("S8_Q1_A4_C"), true);
		int correctAnswers = Db.CorrectAnswerCount;
		Db.SetAnswerState(Answer("S8_Q1_A1"), true);
		Assert.Equal(correctAnswers - 1, Db.CorrectAnswerCount);
		Assert.False(Db.GetQuestionnaireState(questionnaire));
		Db.SetAnswerState(Answer("S8_Q1_A1"), false);
		Assert.True(Db.GetQuestionState(question) && Db.GetQuestionnaireState(questionnaire));
		Assert.Equal(1, Db.CorrectQuestionCount);
		Assert.Equal(1, Db.CorrectQuestionnaireCount);
	}

	private static QuestionnaireDB Db
	{
		get { return GameController.Self.StationController.QuestionnaireController.QuestionnaireDB; }
	}

	/// <summary>Starts the game and reads its intro call through, then waits with a GPS fix past
	/// the game's GPS check (15 s), so that no warning call comes in between.</summary>
	private static void Begin()
	{
		TestGame.Start();
		Simulator.SetLocation(47.5f, 7.5f);
		TestGame.Click("BtnEntry");
		EndCalls();
		Program.Wait(12);
		EndCalls();
	}

	/// <summary>Reads every call that is showing or queued to its end, failing when one does not end.</summary>
	private static void EndCalls()
	{
		// idle counts the half-second rounds in which nothing was clicked. Four in a row, two
		// seconds, end the loop. 200 rounds, 100 s, fail it. Where there is a choice, the second
		// answer is taken.
		for (int idle = 0, rounds = 0; idle < 4; Program.Wait(0.5f))
		{
			Assert.True(++rounds < 200, "a call does not end");
			idle++;
			foreach (string name in new[] { "BtnSkipAnimation", "BtnContinue", "BtnAnswer2", "BtnEnd" })
				if (Simulator.Click(Program.FindActive(name)))
					idle = 0;
		}
	}

	/// <summary>Enters station 8 by its marker and ticks its two right answers, ending the calls.</summary>
	private static void SolveStation8()
	{
		Program.TapMarker("STN_NAME_10");
		EndCalls();
		Simulator.Click(Checkbox("S8_Q1_A3_C"));
		Simulator.Click(Checkbox("S8_Q1_A4_C"));
		EndCalls();
	}

	/// <summary>The texts of the calls read through until no call is left.</summary>
	private static string Calls()
	{
		// The logged text covers every call read during EndCalls.
		return TestGame.Logged(EndCalls);
	}

	private static Answer Answer(string uid)
	{
		// First throws when no answer has that UID.
		return Db.GetAnswerStates().Keys.First(answer => answer.UID == uid);
	}

	private static GameObject Tab(string header)
	{
		// The tab button is a sibling of the header's text.
		return Program.FindText(header).transform.parent.FindComponent<Button>("BtnTab").gameObject;
	}

	private static GameObject Checkbox(string answer)
	{
		// The checkbox is a sibling of the answer's text.
		return Program.FindText(answer).transform.parent.FindComponent<Button>("BtnCheckbox").gameObject;
	}

	private static bool Ticked(string answer)
	{
		// The enabled state of the answer's ImgCheckmark is what the screen shows as ticked.
		return Program.FindText(answer).transform.parent.FindComponent<Image>("ImgCheckmark").enabled;
	}
}
