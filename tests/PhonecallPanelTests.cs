/*
 * Drives the phone call panel through its buttons and checks the shown text keys, the active
 * buttons, the call states and the save file. A button counts as shown when FindActive finds it.
 * ClickAndRead waits one second after each click so that the next message is in place. Starting a
 * second time with saves kept brings the welcome-back call instead of the intro.
 */
using System.Collections.Generic;
using System.IO;
using Braravex.Engine.Core;
using Braravex.SN.PhonecallSystem;
using UnityEngine;
using Xunit;

public class PhonecallPanelTests
{
	private static bool Shown(string name)
	{
		return Program.FindActive(name) != null;
	}

	private static void ClickAndRead(string name)
	{
		TestGame.Click(name);
		Program.Wait(1);
	}

	[Fact]
	public void TypedMessagesEndWithContinueAnswersOrEndAndEndingHidesThePanel()
	{
		TestGame.Start();
		TestGame.Click("BtnEntry");
		// While the first message is still being typed, the skip button shows, the body is not yet
		// the full key, and Continue is absent.
		Assert.True(Shown("BtnSkipAnimation"));
		Assert.NotEqual("DLG_INTRO_MSG_1", TestGame.Text("TxtBody"));
		Assert.False(Shown("BtnContinue"));

		TestGame.Click("BtnSkipAnimation");
		Assert.Equal("DLG_INTRO_MSG_1", TestGame.Text("TxtBody"));
		Assert.False(Shown("BtnSkipAnimation"));
		// Five Continue clicks read messages 2 to 6; message 6 waits for an answer, so Continue
		// goes and the single answer button carries the answer key.
		for (int part = 2; part <= 6; part++)
			ClickAndRead("BtnContinue");
		Assert.Equal("DLG_INTRO_MSG_6", TestGame.Text("TxtBody"));
		Assert.False(Shown("BtnContinue"));
		Assert.Equal("DLG_INTRO_ANS_1", TestGame.Text("BtnAnswerSingle"));

		ClickAndRead("BtnAnswerSingle");
		Assert.Equal("DLG_INTRO_MSG_7", TestGame.Text("TxtBody"));
		ClickAndRead("BtnContinue");
		Assert.Equal("DLG_INTRO_MSG_8", TestGame.Text("TxtBody"));
		Assert.False(Shown("BtnContinue"));
		// The last message offers BtnEnd; ending hides the panel and returns the call to Idle.
		ClickAndRead("BtnEnd");

		Assert.False(Shown("PhonecallPanel"));
		Assert.Equal(Phonecall.State.Idle, PhonecallLibrary.INTRO_FULLSCREEN.CurrentState);
	}

	[Fact]
	public void QueuedCallsFollowInOrderAfterEachEndWithTheirCompletionCallback()
	{
		TestGame.Start();
		TestGame.Start(clearSaves: false);
		List<Phonecall> completed = new List<Phonecall>();
		// Only NO_CAMERA gets a completion callback; both calls queue behind the welcome-back
		// call.
		GameController.Self.StartPhonecall(PhonecallLibrary.NO_CAMERA, completed.Add);
		GameController.Self.StartPhonecall(PhonecallLibrary.NO_GPS);
		Program.Wait(1);
		Assert.Equal("DLG_WELCOME_BACK_MSG_1", TestGame.Text("TxtBody"));

		ClickAndRead("BtnContinue");
		ClickAndRead("BtnAnswer2");
		Assert.Equal("DLG_WELCOME_BACK_MSG_2", TestGame.Text("TxtBody"));
		ClickAndRead("BtnEnd");
		Assert.Equal("DLG_NO_CAMERA_1", TestGame.Text("TxtBody"));
		ClickAndRead("BtnContinue");
		// The callback has not run while NO_CAMERA is still showing; it runs when that call ends,
		// and then NO_GPS follows.
		Assert.Empty(completed);
		ClickAndRead("BtnEnd");

		Assert.Equal(new[] { PhonecallLibrary.NO_CAMERA }, completed);
		Assert.Equal("DLG_NO_GPS_1", TestGame.Text("TxtBody"));
	}

	[Fact]
	public void SkipButtonOfTheDebugUICancelsTheCall()
	{
		TestGame.Start();
		Assert.False(Shown("BtnSkip"));
		// BtnSkip is hidden by default; activating it stands in for the debug UI.
		GameObject.Find("PhonecallPanel").transform.Find("BtnSkip").gameObject.SetActive(true);
		GameController.Self.StartPhonecall(PhonecallLibrary.NO_GPS);

		// The first skip removes the entry panel and brings up the queued NO_GPS call; the second
		// skip cancels that call, leaving it Idle.
		ClickAndRead("BtnSkip");
		Assert.False(Shown("PnlEntry"));
		Assert.Equal("DLG_NO_GPS_1", TestGame.Text("TxtBody"));
		ClickAndRead("BtnSkip");

		Assert.False(Shown("PhonecallPanel"));
		Assert.Equal(Phonecall.State.Idle, PhonecallLibrary.NO_GPS.CurrentState);
	}

	[Fact]
	public void ACallSkippedAfterAnAnswerStartsAgainAtItsFirstMessage()
	{
		TestGame.Start();
		TestGame.Start(clearSaves: false);
		GameObject.Find("PhonecallPanel").transform.Find("BtnSkip").gameObject.SetActive(true);
		Program.Wait(1);
		ClickAndRead("BtnContinue");
		ClickAndRead("BtnAnswer1");
		// BtnAnswer1 leads to message 4; after a skip there, starting the call again begins at
		// message 1.
		Assert.Equal("DLG_WELCOME_BACK_MSG_4", TestGame.Text("TxtBody"));
		ClickAndRead("BtnSkip");

		GameController.Self.StartPhonecall(PhonecallLibrary.WELCOME_BACK);
		Program.Wait(1);
		Assert.Equal("DLG_WELCOME_BACK_MSG_1", TestGame.Text("TxtBody"));
	}

	[Fact]
	public void DecliningTheResetInTheWelcomeBackCallKeepsTheSaves()
	{
		TestGame.Start();
		TestGame.Start(clearSaves: false);
		string saved = Path.Combine(TestGame.DataPath, "Data", "Saved.sav");
		// An empty file at the save path is enough; declining must leave it on disk.
		File.WriteAllText(saved, "");
		Program.Wait(1);
		ClickAndRead("BtnContinue");
		ClickAndRead("BtnAnswer1");
		Assert.Equal("DLG_WELCOME_BACK_MSG_4", TestGame.Text("TxtBody"));
		// Message 4 offers the reset with "YES" on the second button, so BtnAnswer1 declines.
		Assert.Equal("YES", TestGame.Text("BtnAnswer2"));

		ClickAndRead("BtnAnswer1");

		Assert.True(File.Exists(saved));
		Assert.False(Shown("PnlEntry"));
		// Declining goes on with message 2, and the next start still gets the welcome-back call.
		Assert.Equal("DLG_WELCOME_BACK_MSG_2", TestGame.Text("TxtBody"));
		TestGame.Start(clearSaves: false);
		Program.Wait(1);
		Assert.Equal("DLG_WELCOME_BACK_MSG_1", TestGame.Text("TxtBody"));
	}

	[Fact]
	public void WarningCallsPlayWithoutGPSAfter15SecondsAndForTheCameraWithoutPermission()
	{
		TestGame.Start();
		TestGame.Start(clearSaves: false);
		// Without a location, after 15 s the welcome-back call is still showing, and NO_GPS
		// follows when it ends.
		Program.Wait(15);
		Assert.Equal("DLG_WELCOME_BACK_MSG_1", TestGame.Text("TxtBody"));
		ClickAndRead("BtnContinue");
		ClickAndRead("BtnAnswer2");
		ClickAndRead("BtnEnd");
		Assert.Equal("DLG_NO_GPS_1", TestGame.Text("TxtBody"));

		TestGame.Start(clearSaves: false);
		// With a location set but the webcam not authorized, no GPS warning comes. The camera
		// warning only follows the BEE_VISION_INTRO call that opening the camera stream view
		// plays.
		Simulator.SetLocation(47.56f, 7.59f);
		Simulator.WebCamAuthorized = false;
		Program.Wait(16);
		ClickAndRead("BtnContinue");
		ClickAndRead("BtnAnswer2");
		ClickAndRead("BtnEnd");
		Assert.False(Shown("PhonecallPanel"));
		GameController.Self.ViewController.SetCurrentView(GameController.Self.ViewController.cameraStreamView);
		Program.Wait(2);
		Assert.Equal("BEE_VISION_INTRO", TestGame.Text("TxtBody"));
		ClickAndRead("BtnEnd");
		Assert.Equal("DLG_NO_CAMERA_1", TestGame.Text("TxtBody"));
	}
}
