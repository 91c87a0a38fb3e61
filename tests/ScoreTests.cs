/*
 * Checks the score view's rows and the progress tracker behind them. A wrong answer is counted and
 * progress is saved every ten seconds. Solving a questionnaire scores and grows the tree. The
 * entry types format their values. Row finds a value by its key's text among the active Text
 * objects; the click helpers wait one second so the game reacts.
 */
using System;
using Braravex.Engine.Core;
using Braravex.SN.ProgressTracking;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ScoreTests
{
	[Fact]
	public void ScoreViewShowsTheRowsRefreshesThemWhileOpenAndGoesBack()
	{
		TestGame.Start();
		int backPressed = 0;
		GameController.Self.ViewController.scoreView.OnBtnBackPressed += () => backPressed++;

		TestGame.Click("BtnShowScoreView");
		// A fresh game shows zeros in each row's own format.
		Assert.Equal("0", Row("STAT_SCORE"));
		Assert.Equal("0 m", Row("STAT_TREE_GROWTH_LEVEL"));
		Assert.Equal("0", Row("STAT_MINIGAME_TABLE_OBJECT_INTERACTION_COUNT"));
		Assert.Equal("0.0 km", Row("STAT_DISTANCE_WALKED_KM"));
		Assert.Equal("0", Row("STAT_WRONG_ANSWER_COUNT"));
		Assert.Equal("0 %", Row("STAT_BEEHOUSE_SCORE"));
		TimeSpan playtime = TimeSpan.Parse(Row("STAT_PLAYTIME_SECONDS"));
		Program.Wait(2);
		// The playtime row refreshes while open: two seconds of waiting add exactly two seconds.
		Assert.Equal(playtime.Add(TimeSpan.FromSeconds(2)), TimeSpan.Parse(Row("STAT_PLAYTIME_SECONDS")));

		TestGame.Click("BtnBack");
		Assert.Equal(1, backPressed);
		Assert.Same(GameController.Self.ViewController.mainView, GameController.Self.ViewController.CurrentView);
		// After going back the row is no longer active, so Row gives null.
		Assert.Null(Row("STAT_SCORE"));
	}

	[Fact]
	public void AWrongAnswerIsCounted()
	{
		TestGame.Start();
		Program.TapMarker("STN_NAME_1");
		// Tapping the marker enters station 1; this answer key has no "_C" ending.
		ClickText("S1_Q1_A3");
		TestGame.Click("BtnShowScoreView");
		Assert.Equal("1", Row("STAT_WRONG_ANSWER_COUNT"));
	}

	[Fact]
	public void ProgressIsSavedEveryTenSeconds()
	{
		TestGame.Start();
		Program.Wait(10);
		TestGame.Start(clearSaves: false);
		TestGame.Click("BtnShowScoreView");
		// After a 10 s wait and a restart, 10 to 12 s of playtime were saved.
		Assert.InRange(TimeSpan.Parse(Row("STAT_PLAYTIME_SECONDS")).TotalSeconds, 10, 12);
	}

	[Fact]
	public void SolvingAQuestionnaireScoresTenPerQuestionAndGrowsTheTreeWithANotification()
	{
		TestGame.Start();
		EnterStation1();
		ClickText("S1_Q1_A1_C");
		ClickTab("S1_Q2_T");
		ClickText("S1_Q2_A2_C");
		ClickTab("S1_Q3_T");
		ClickText("S1_Q3_A3_C");
		ClickTab("S1_Q4_T");
		for (int i = 1; i <= 6; i++)
			ClickText("S1_Q4_A" + i + "_C");
		Image dot = Program.FindActive("ImgNotificationIcon").GetComponent<Image>();
		Assert.True(dot.enabled);

		TestGame.Click("BtnShowScoreView");
		Assert.False(dot.enabled);
		// Four solved questions at 10 each make 40, and the tree stands at 4 m; opening the view
		// clears the notification dot.
		Assert.Equal("40", Row("STAT_SCORE"));
		Assert.Equal("4 m", Row("STAT_TREE_GROWTH_LEVEL"));
	}

	[Fact]
	public void EntryTypesRoundTheirValuesAndTakeTheNewScoreWithoutASelector()
	{
		// Worked formats: 3.75 rounds to "4 m" and 1.25 to "1.3 km". 3725 s is 1 h 2 min 5 s.
		// UpdateScore(5, 2) returns the new 2.
		Assert.Equal("4 m", ScoreEntryType.TREE_GROWTH_LEVEL.Parse(3.75f));
		Assert.Equal("1.3 km", ScoreEntryType.DISTANCE_WALKED_KM.Parse(1.25));
		Assert.Equal("01:02:05", ScoreEntryType.PLAYTIME_SECONDS.Parse(TimeSpan.FromSeconds(3725)));
		Assert.Equal(2, ScoreEntryType.WRONG_ANSWER_COUNT.UpdateScore(5, 2));
	}

	private static void EnterStation1()
	{
		Simulator.SetLocation(47.5568f, 7.592793f);
		// The 4 s wait lets the game register the location and enter station 1.
		Program.Wait(4);
	}

	/// <summary>The value beside the active row whose key is that text, or null.</summary>
	private static string Row(string key)
	{
		// FindObjectsOfType returns only active objects, so a closed view yields null.
		foreach (Text text in UnityEngine.Object.FindObjectsOfType<Text>())
			if (text.name == "TxtKey" && text.text == key)
				return text.transform.parent.Find("TxtValue").GetComponent<Text>().text;
		return null;
	}

	private static void ClickText(string content)
	{
		GameObject text = Program.FindText(content);
		// Fails with the missing text in the message when the text is absent or the click reports
		// false.
		Assert.True(text != null && Simulator.Click(text), "nothing to click: " + content);
		Program.Wait(1);
	}

	private static void ClickTab(string header)
	{
		Assert.True(Simulator.Click(Program.FindText(header).transform.parent.Find("BtnTab").gameObject), "no tab: " + header);
		Program.Wait(1);
	}
}
