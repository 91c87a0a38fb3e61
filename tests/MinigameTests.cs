/*
 * Drives the station minigames through the simulated game. Each test starts the game and enters a
 * station directly through the station controller. It then clicks, drags, scrolls or waits, and
 * checks the scene hierarchy, the views, the audio and the tracked scores. The helpers set the
 * order the steps need. Start hangs up the opening call so that the station is reached
 * undisturbed. Enter and HangUp each step one frame so their change has taken effect before the
 * next assertion. OpenBeehouse subscribes to call messages before tapping the house, so the game's
 * opening call is caught. Start(false) reloads what an earlier start in the same test saved.
 */
using System;
using System.Collections.Generic;
using Braravex.Engine.Core;
using Braravex.SN.PhonecallSystem;
using Braravex.SN.ProgressTracking;
using Braravex.SN.Stations;
using Braravex.SN.Stations.Minigames;
using Braravex.SN.UI;
using Braravex.Unity.Engine.Audio;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The minigames as the example's prefabs hold them.</summary>
public class MinigameTests
{
	[Fact]
	public void EnteringAStationStartsItsMinigameShowsItAgainOnReEntryAndDestroysItForAnother()
	{
		Start();
		// Limits the prefab's Sign to the "de" language before entering, so the instance made from
		// it is expected to start with TopView/Sign inactive, as the loop below checks.
		Program.Set(Program.Prefab(StationType.STATION_1).transform.Find("TopView/Sign").GetComponent<MinigameTableObject>(), "activeLanguageCodes", new[] { "de" });
		Enter(StationType.STATION_1);

		// The container's first child is the running minigame; its name is the prefab's name with
		// the "(Clone)" suffix that instantiation adds.
		GameObject root = GameObject.Find("MinigameContainer").transform.GetChild(0).gameObject;
		Assert.Equal("Minigame_1_Pfalz(Clone)", root.name);
		Assert.True(root.transform.Find("TopView").gameObject.activeInHierarchy);
		Assert.NotNull(root.transform.Find("Background").GetComponent<MBEventListener>());
		// Only TopView is active at first; the detail view, background and blocker stay hidden
		// until a tap, although Background already carries its event listener.
		foreach (string hidden in new[] { "DetailView", "Background", "InteractionBlocker", "TopView/Sign" })
			Assert.False(root.transform.Find(hidden).gameObject.activeSelf, hidden);

		// Abandoning leaves the station; after the wait the root is only deactivated, and entering
		// the same station again reactivates that same object.
		TestGame.Click("BtnAbandon");
		Program.Wait(2);
		Assert.False(root.activeSelf);
		Enter(StationType.STATION_1);
		Assert.True(root.activeInHierarchy);

		// Entering another station destroys the old root; Unity's overloaded == reports a
		// destroyed object as null, which Assert.Null on the managed reference would not.
		Enter(StationType.STATION_2);
		Assert.True(root == null);
		Assert.Equal("Minigame_3_FaehreAnlegestation(Clone)", GameObject.Find("MinigameContainer").transform.GetChild(0).name);
	}

	[Fact]
	public void TappingATextOrPolaroidObjectOpensItsDetailViewAndBtnBackClosesIt()
	{
		Start();
		Enter(StationType.STATION_1);

		// A text object opens the shared DetailView with its text key in TxtContent and adds one
		// interaction to the progress tracker.
		TestGame.Click("Sign");
		Assert.NotNull(Program.FindActive("DetailView"));
		Assert.NotNull(Program.FindActive("BtnBack"));
		Assert.Equal("S1_AT1", TestGame.Text("TxtContent"));
		Assert.Equal(1, Score(ScoreEntryType.MINIGAME_TABLE_OBJECT_INTERACTION_COUNT));

		TestGame.Click("BtnBack");
		Assert.Null(Program.FindActive("DetailView"));
		Assert.Null(Program.FindActive("BtnBack"));

		// A polaroid object also fills TxtContent but adds a cloned polaroid canvas whose content
		// image shows the object's sprite.
		TestGame.Click("Photo");
		Assert.Equal("S1_AT2", TestGame.Text("TxtContent"));
		Assert.Equal("Photo", Program.FindActive("PolaroidCanvasDetailObject(Clone)").transform.Find("PnlContent").GetComponent<Image>().sprite.name);
	}

	[Fact]
	public void AudioObjectPlaysAndStopsItsSoundTheStopButtonStopsAStoppableOneAndTheEndHidesThePanel()
	{
		Start();
		Enter(StationType.STATION_3);
		SoundClip river = new SoundClip("Rhein");
		// The sound panel only exists while the clip plays.
		Assert.Null(Program.FindActive("PnlSoundControl"));

		// The one-second wait lets the clip start and the panel appear before the checks.
		TestGame.Click("Radio");
		Program.Wait(1);
		Assert.True(AudioController.isPlaying(river));
		Assert.NotNull(Program.FindActive("PnlSoundControl"));
		// It runs out by itself (30 s): the panel goes, and the next tap plays it again.
		Program.Wait(30);
		Assert.False(AudioController.isPlaying(river));
		Assert.Null(Program.FindActive("PnlSoundControl"));
		TestGame.Click("Radio");
		Assert.True(AudioController.isPlaying(river));
		// A tap on the playing object stops it and hides the panel.
		TestGame.Click("Radio");
		Assert.False(AudioController.isPlaying(river));
		Assert.Null(Program.FindActive("PnlSoundControl"));

		TestGame.Click("Radio");
		Program.Wait(1);
		// BtnStop ends the clip and hides the panel just as a second tap does.
		TestGame.Click("BtnStop");
		Assert.False(AudioController.isPlaying(river));
		Assert.Null(Program.FindActive("PnlSoundControl"));
		TestGame.Click("Radio");
		Assert.True(AudioController.isPlaying(river));
		// The stopped play's end (30 s after it began) does not cut the new one short.
		Program.Wait(29);
		Assert.True(AudioController.isPlaying(river));
		Assert.NotNull(Program.FindActive("PnlSoundControl"));
	}

	[Fact]
	public void BeehouseScoresFourRoundsKeepsTheBestScoreAndCallsByTheRightPicks()
	{
		Start();
		List<string> calls = OpenBeehouse();
		// The opening call's message is the first entry; HangUp then ends it so the rounds can be
		// picked.
		Assert.Equal(new[] { "BEEHOUSE_DIALOGUE_START_TEXT_1" }, calls);
		HangUp();
		// The slider starts at 0.5 and each round moves it by 0.125. The same button goes up in
		// one round and down in another: BtnLeft rises in round 1 and falls in round 2. The run
		// ends at 0.75.
		Assert.Equal(new[] { 0.625f, 0.5f, 0.625f, 0.75f }, Pick("BtnLeft", "BtnLeft", "BtnRight", "BtnLeft"));
		// After the wait, a result of 0.75 gets the GOOD call, and BtnTryAgain replaces the pick
		// buttons.
		Program.Wait(1);
		Assert.Equal("BEEHOUSE_DIALOGUE_GOOD_TEXT_1", calls[1]);
		Assert.NotNull(Program.FindActive("BtnTryAgain"));
		Assert.Null(Program.FindActive("BtnLeft"));

		// Saved at once: the next start, within the progress' ten seconds, has it.
		Start(false);
		// The stored score is the final slider value as a percentage: 0.75 gives 75.
		Assert.Equal(75, Convert.ToInt32(Score(ScoreEntryType.BEEHOUSE_SCORE)));
		calls = OpenBeehouse();
		HangUp();
		// Four falling rounds go from 0.5 down to 0, which gets the VERY_VERY_BAD call, while the
		// stored score stays at the higher 75.
		Assert.Equal(new[] { 0.375f, 0.25f, 0.125f, 0f }, Pick("BtnRight", "BtnLeft", "BtnLeft", "BtnRight"));
		Program.Wait(1);
		Assert.Equal("BEEHOUSE_DIALOGUE_VERY_VERY_BAD_TEXT_1", calls[1]);
		Assert.Equal(75, Convert.ToInt32(Score(ScoreEntryType.BEEHOUSE_SCORE)));

		// Trying again resets the slider to 0.5 and hides the retry button and show_milk. Round
		// one then gives 0.625 again, as in the first run.
		TestGame.Click("BtnTryAgain");
		Assert.Equal(0.5f, Program.FindActive("SldThermometer").GetComponent<Slider>().value);
		Assert.Null(Program.FindActive("BtnTryAgain"));
		Assert.Null(Program.FindActive("show_milk"));
		Assert.Equal(new[] { 0.625f }, Pick("BtnLeft"));

		// Trying again before the closing call rings keeps the finished game's call.
		HangUp();
		// These three picks finish the fourth round. BtnTryAgain is clicked at once, before the
		// one-second wait, yet the last message is still the finished game's GOOD call.
		Pick("BtnRight", "BtnLeft", "BtnLeft");
		TestGame.Click("BtnTryAgain");
		Program.Wait(1);
		Assert.Equal("BEEHOUSE_DIALOGUE_GOOD_TEXT_1", calls[calls.Count - 1]);
	}

	[Fact]
	public void ClickCounterCountsWithinItsBoundsKeepsTheCountsAndResetsThem()
	{
		Start();
		Transform counters = OpenCounter();
		// Worked counts: two increases make "2"; a decrease from 0 stays "0", the lower bound; a
		// tap on the picture counts up to "1"; 100 increases stop at the upper bound "99".
		Tap(counters, 0, "BtnIncrease", 2);
		Tap(counters, 1, "BtnDecrease", 1);
		Tap(counters, 2, "ImgPicture", 1);
		Tap(counters, 3, "BtnIncrease", 100);
		Assert.Equal(new[] { "2", "0", "1", "99" }, Counts(counters));

		// The counts survive a restart with saves kept; BtnReset sets all four back to "0".
		Start(false);
		counters = OpenCounter();
		Assert.Equal(new[] { "2", "0", "1", "99" }, Counts(counters));
		TestGame.Click("BtnReset");
		Assert.Equal(new[] { "0", "0", "0", "0" }, Counts(counters));
	}

	[Fact]
	public void CameraObjectsOpenTheWebcamViewsAndTheirReturnButtonsGoBack()
	{
		Start();
		Enter(StationType.STATION_8);
		HangUp();
		ViewController views = GameController.Self.ViewController;

		// BeeEyes switches to the camera stream view, whose raw image holds a playing webcam
		// texture, and the BEE_VISION_INTRO call leaves Idle.
		TestGame.Click("BeeEyes");
		Assert.Same(views.cameraStreamView, views.CurrentView);
		Assert.True(((WebCamTexture)Program.FindActive("RimgCameraStream").GetComponent<RawImage>().texture).isPlaying);
		Assert.NotEqual(Phonecall.State.Idle, PhonecallLibrary.BEE_VISION_INTRO.CurrentState);
		TestGame.Click("BtnReturn");
		Assert.Same(views.mainView, views.CurrentView);
		TestGame.Click("BeeEyes");
		// The Escape key also returns to the main view once a frame has run.
		Simulator.PressKey(KeyCode.Escape);
		Simulator.Step(Program.FRAME_SECONDS);
		Assert.Same(views.mainView, views.CurrentView);

		TestGame.Click("Calculator");
		Assert.Same(views.bioDiversityCalculatorView, views.CurrentView);
		// The image is held in a local before returning, so that its texture can still be checked
		// afterwards; the return clears it.
		RawImage stream = Program.FindActive("RimgCameraStream").GetComponent<RawImage>();
		Assert.True(((WebCamTexture)stream.texture).isPlaying);
		TestGame.Click("BtnReturn");
		Assert.Same(views.mainView, views.CurrentView);
		Assert.Null(stream.texture);
	}

	[Fact]
	public void PanoramaViewerShowsItsTextureOnTheSkyboxAndBtnBackGoesBack()
	{
		Start();
		// The cubemap is read from the prefab before entering, so the skybox check compares the
		// same asset reference.
		Cubemap texture = Program.Prefab(StationType.STATION_7).transform.Find("TopView/Viewer").GetComponent<MinigameTablePanoramaViewer>().texture;
		Enter(StationType.STATION_7);
		HangUp();
		ViewController views = GameController.Self.ViewController;

		TestGame.Click("Viewer");
		Assert.Same(views.panoramaView, views.CurrentView);
		// The panorama camera's Skybox material carries the cubemap under "_Tex", and
		// WorldBackground stays hidden until BtnBack.
		Assert.Same(texture, views.GetCamera(views.panoramaView).GetComponent<Skybox>().material.GetTexture("_Tex"));
		Assert.Null(Program.FindActive("WorldBackground"));
		Assert.NotEqual(Phonecall.State.Idle, PhonecallLibrary.PANO_VIEW_INTRO.CurrentState);

		TestGame.Click("BtnBack");
		Assert.Same(views.mainView, views.CurrentView);
		Assert.NotNull(Program.FindActive("WorldBackground"));
	}

	[Fact]
	public void DetailObjectsPanZoomAndRotateOnDragsWheelAndTapsAndATableObjectSoundsOnATap()
	{
		Start();
		Enter(StationType.STATION_6);

		// Tapping the Bee table object plays its "Buzz" clip.
		Simulator.Click(Program.FindActive("Bee"));
		Assert.True(AudioController.isPlaying(new SoundClip("Buzz")));

		TestGame.Click("Board");
		Transform picture = Program.FindActive("Meadow").transform;
		// 108 screen pixels make one world unit; the picture stays over the whole screen (5 units either side).
		Simulator.Drag(picture.gameObject, new Vector2(540, 960), new Vector2(864, 1176));
		// Worked drag: (864 − 540, 1176 − 960) = (324, 216) pixels, divided by 108, gives (3, 2)
		// units.
		Near(new Vector3(3, 2, 0), picture.position);
		// A further 1080 pixels to the right is 10 units, which would put x at 13; the clamp holds
		// it at 5 and y stays 2.
		Simulator.Drag(picture.gameObject, new Vector2(540, 960), new Vector2(1620, 960));
		Near(new Vector3(5, 2, 0), picture.position);

		Simulator.Scroll(1);
		Simulator.Step(Program.FRAME_SECONDS);
		// One wheel step, taking effect after a frame, sets the scale and the position checked
		// here.
		Near(new Vector3(30, 60, 1.5f), picture.localScale);
		Near(new Vector3(2.5f, 3, 5), picture.position);
		Simulator.Click(picture.gameObject);
		Simulator.Click(picture.gameObject);
		// Two clicks in a row zoom to (40, 80, 2), a factor of 4/3 on each axis of the wheel's
		// (30, 60, 1.5).
		Near(new Vector3(40, 80, 2), picture.localScale);

		Transform stone = Program.FindActive("Stone").transform;
		Simulator.Drag(stone.gameObject, new Vector2(0, 0), new Vector2(10, 20));
		// Worked rotation: 0.3 degrees per pixel, the x angle from the vertical 20 px (6) and the
		// y angle from the horizontal 10 px, negated (−3).
		Near(new Vector3(6, -3, 0), stone.localEulerAngles);
		Program.Wait(1);
		// The x angle keeps growing after the drag ends, past 40 within a second; closing and
		// reopening the board resets it to zero.
		Assert.True(stone.localEulerAngles.x > 40);
		TestGame.Click("BtnBack");
		TestGame.Click("Board");
		Near(Vector3.zero, stone.localEulerAngles);
	}

	#region Helpers

	/// <summary>
	/// By default saves are cleared; false keeps them so a restart reloads the saved state.
	/// </summary>
	static void Start(bool clearSaves = true)
	{
		TestGame.Start(clearSaves);
		HangUp();
	}

	/// <summary>Ends the current call at once, so that the next one starts.</summary>
	static void HangUp()
	{
		GameController.Self.PhonecallController.CancelPhonecall();
		Simulator.Step(Program.FRAME_SECONDS);
	}

	static void Near(Vector3 expected, Vector3 actual)
	{
		// Compares by the distance between the vectors, with a 0.001 tolerance; the actual value
		// goes into the failure message.
		Assert.True((expected - actual).magnitude < 0.001f, actual.ToString());
	}

	static void Enter(StationType station)
	{
		// Enters without GPS or a marker tap, then steps one frame so the minigame is built before
		// the caller looks for it.
		GameController.Self.StationController.EnterStation(station);
		Simulator.Step(Program.FRAME_SECONDS);
	}

	static object Score(ScoreEntryType type)
	{
		// Returns the value boxed as object, so callers compare it with a boxed int or convert it.
		return GameController.Self.ProgressTracker.Data.Find(entry => entry.Type == type).Value;
	}

	/// <summary>Enters the beehouse station and opens its game; gives the messages of the calls from then on.</summary>
	static List<string> OpenBeehouse()
	{
		Enter(StationType.STATION_4);
		HangUp();
		List<string> calls = new List<string>();
		// Subscribing before the tap catches the opening call as the list's first entry.
		GameController.Self.PhonecallController.OnNextPhoneMessageLoaded += message => calls.Add(message.Message);
		TestGame.Click("House");
		return calls;
	}

	/// <summary>Picks the buttons one a round and gives the thermometer after each pick.</summary>
	static float[] Pick(params string[] buttons)
	{
		return Array.ConvertAll(buttons, button => {
			TestGame.Click(button);
			// The 1.1 s wait, longer than one second, lets each round's result show on the slider
			// before it is read.
			Program.Wait(1.1f);
			return Program.FindActive("SldThermometer").GetComponent<Slider>().value;
		});
	}

	/// <summary>Enters the biodiversity station and opens its click counter; gives the counters' panel.</summary>
	static Transform OpenCounter()
	{
		Enter(StationType.STATION_8);
		TestGame.Click("Notebook");
		// The panel's children are the counters, in order; Tap and Counts index them.
		return Program.FindActive("PnlCounters").transform;
	}

	static void Tap(Transform counters, int counter, string button, int times)
	{
		for (int i = 0; i < times; i++)
			Assert.True(Simulator.Click(counters.GetChild(counter).Find(button).gameObject));
	}

	static string[] Counts(Transform counters)
	{
		string[] counts = new string[counters.childCount];
		for (int i = 0; i < counts.Length; i++)
			counts[i] = counters.GetChild(i).Find("TxtCount").GetComponent<Text>().text;
		return counts;
	}

	#endregion
}
