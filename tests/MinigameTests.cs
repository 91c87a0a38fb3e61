using System;
using System.Collections.Generic;
using System.Reflection;
using Braravex;
using Braravex.Engine.Core;
using Braravex.SN.PhonecallSystem;
using Braravex.SN.ProgressTracking;
using Braravex.SN.Stations;
using Braravex.SN.Stations.Minigames;
using Braravex.SN.UI;
using Braravex.Unity.Engine;
using Braravex.Unity.Engine.Audio;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>No minigame prefab exists: each test puts the table and detail objects into the placeholder
/// prefab of a station's minigame, as the real prefab holds them, before entering the station.</summary>
public class MinigameTests
{
	[Fact]
	public void EnteringAStationStartsItsMinigameShowsItAgainOnReEntryAndDestroysItForAnother()
	{
		Start();
		GameObject prefab = Prefab(StationType.STATION_1);
		Set(Add<MinigameTableObject>(prefab, "TopView", "GermanSign"), "activeLanguageCodes", new[] { "de" });
		Add<MinigameDetailObject>(prefab, "DetailView", "Detail");
		Enter(StationType.STATION_1);

		GameObject root = GameObject.Find("MinigameContainer").transform.GetChild(0).gameObject;
		Assert.Equal("Minigame_1_Pfalz(Clone)", root.name);
		Assert.True(root.transform.Find("TopView").gameObject.activeInHierarchy);
		Assert.NotNull(root.transform.Find("Background").GetComponent<MBEventListener>());
		foreach (string hidden in new[] { "DetailView", "Background", "InteractionBlocker", "TopView/GermanSign", "DetailView/Detail" })
			Assert.False(root.transform.Find(hidden).gameObject.activeSelf, hidden);

		TestGame.Click("BtnAbandon");
		Program.Wait(2);
		Assert.False(root.activeSelf);
		Enter(StationType.STATION_1);
		Assert.True(root.activeInHierarchy);

		Enter(StationType.STATION_2);
		Assert.True(root == null);
		Assert.Equal("Minigame_3_FaehreAnlegestation(Clone)", GameObject.Find("MinigameContainer").transform.GetChild(0).name);
	}

	[Fact]
	public void TappingATextOrPolaroidObjectOpensItsDetailViewAndBtnBackClosesIt()
	{
		Start();
		GameObject prefab = Prefab(StationType.STATION_1);
		Set(Add<MinigameTableShowTextObject>(prefab, "TopView", "Sign"), "localizationKey", "STN_NAME_1");
		MinigameTableShowPolaroidObject polaroid = Add<MinigameTableShowPolaroidObject>(prefab, "TopView", "Photo");
		Sprite picture = new Sprite();
		Set(polaroid, "localizationKey", "STN_NAME_2");
		Set(polaroid, "sprite", picture);
		Enter(StationType.STATION_1);

		TestGame.Click("Sign");
		Assert.NotNull(Program.FindActive("DetailView"));
		Assert.NotNull(Program.FindActive("BtnBack"));
		Assert.Equal("STN_NAME_1", TestGame.Text("TxtContent"));
		Assert.Equal(1, Score(ScoreEntryType.MINIGAME_TABLE_OBJECT_INTERACTION_COUNT));

		TestGame.Click("BtnBack");
		Assert.Null(Program.FindActive("DetailView"));
		Assert.Null(Program.FindActive("BtnBack"));

		TestGame.Click("Photo");
		Assert.Equal("STN_NAME_2", TestGame.Text("TxtContent"));
		Assert.Same(picture, Program.FindActive("PolaroidCanvasDetailObject(Clone)").transform.Find("PnlContent").GetComponent<Image>().sprite);
	}

	[Fact]
	public void AudioObjectPlaysAndStopsItsSoundAndTheStopButtonStopsAStoppableOne()
	{
		Start();
		Add<MinigameTableAudioObject>(Prefab(StationType.STATION_3), "TopView", "Radio").SoundClipPath = "Jungle";
		Enter(StationType.STATION_3);
		GameObject radio = Program.FindActive("Radio");
		Assert.Null(Program.FindActive("PnlSoundControl"));

		// A blank clip lasts no time: each sound is stopped in the frame it started in.
		Simulator.Click(radio);
		Assert.NotNull(Program.FindActive("PnlSoundControl"));
		Simulator.Click(radio);
		Assert.Null(Program.FindActive("PnlSoundControl"));

		Simulator.Click(radio);
		Simulator.Click(Program.FindActive("BtnStop"));
		Assert.Null(Program.FindActive("PnlSoundControl"));
	}

	[Fact]
	public void BeehouseScoresFourRoundsKeepsTheBestScoreAndCallsByTheRightPicks()
	{
		Start();
		List<string> calls = OpenBeehouse();
		Assert.Equal(new[] { "BEEHOUSE_DIALOGUE_START_TEXT_1" }, calls);
		HangUp();
		Assert.Equal(new[] { 0.625f, 0.5f, 0.625f, 0.75f }, Pick("BtnLeft", "BtnLeft", "BtnRight", "BtnLeft"));
		Program.Wait(1);
		Assert.Equal("BEEHOUSE_DIALOGUE_GOOD_TEXT_1", calls[1]);
		Assert.NotNull(Program.FindActive("BtnTryAgain"));
		Assert.Null(Program.FindActive("BtnLeft"));

		// Saved at once: the next start, within the progress' ten seconds, has it.
		Start(false);
		Assert.Equal(75, Convert.ToInt32(Score(ScoreEntryType.BEEHOUSE_SCORE)));
		calls = OpenBeehouse();
		HangUp();
		Assert.Equal(new[] { 0.375f, 0.25f, 0.125f, 0f }, Pick("BtnRight", "BtnLeft", "BtnLeft", "BtnRight"));
		Program.Wait(1);
		Assert.Equal("BEEHOUSE_DIALOGUE_VERY_VERY_BAD_TEXT_1", calls[1]);
		Assert.Equal(75, Convert.ToInt32(Score(ScoreEntryType.BEEHOUSE_SCORE)));

		TestGame.Click("BtnTryAgain");
		Assert.Equal(0.5f, Program.FindActive("SldThermometer").GetComponent<Slider>().value);
		Assert.Null(Program.FindActive("BtnTryAgain"));
		Assert.Null(Program.FindActive("show_milk"));
		Assert.Equal(new[] { 0.625f }, Pick("BtnLeft"));
	}

	[Fact]
	public void ClickCounterCountsWithinItsBoundsKeepsTheCountsAndResetsThem()
	{
		Start();
		Transform counters = OpenCounter();
		Tap(counters, 0, "BtnIncrease", 2);
		Tap(counters, 1, "BtnDecrease", 1);
		Tap(counters, 2, "ImgPicture", 1);
		Tap(counters, 3, "BtnIncrease", 100);
		Assert.Equal(new[] { "2", "0", "1", "99" }, Counts(counters));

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
		GameObject prefab = Prefab(StationType.STATION_6);
		Add<MinigameTableBeeVisionObject>(prefab, "TopView", "BeeEyes");
		Add<MinigameTableBioDiversityCalculatorObject>(prefab, "TopView", "Calculator");
		Enter(StationType.STATION_6);
		HangUp();
		ViewController views = GameController.Self.ViewController;

		TestGame.Click("BeeEyes");
		Assert.Same(views.cameraStreamView, views.CurrentView);
		Assert.True(((WebCamTexture)Program.FindActive("RimgCameraStream").GetComponent<RawImage>().texture).isPlaying);
		Assert.NotEqual(Phonecall.State.Idle, PhonecallLibrary.BEE_VISION_INTRO.CurrentState);
		TestGame.Click("BtnReturn");
		Assert.Same(views.mainView, views.CurrentView);

		TestGame.Click("Calculator");
		Assert.Same(views.bioDiversityCalculatorView, views.CurrentView);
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
		Cubemap texture = new Cubemap();
		Add<MinigameTablePanoramaViewer>(Prefab(StationType.STATION_7), "TopView", "Viewer").texture = texture;
		Enter(StationType.STATION_7);
		HangUp();
		ViewController views = GameController.Self.ViewController;

		TestGame.Click("Viewer");
		Assert.Same(views.panoramaView, views.CurrentView);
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
		GameObject prefab = Prefab(StationType.STATION_5);
		Set(Add<MinigameTableObject>(prefab, "TopView", "Board"), "detailViewObject", Add<MinigameDetailObject>(prefab, "DetailView", "Detail"));
		MinigamePannable meadow = Add<MinigamePannable>(prefab, "DetailView/Detail", "Meadow");
		meadow.gameObject.AddComponent<MinigameZoomable>();
		meadow.transform.localScale = new Vector3(20, 40, 1);
		Add<MinigameRotatable>(prefab, "DetailView/Detail", "Stone");
		AudioClip buzz = new AudioClip();
		Set(Add<MinigameTableSoundTrigger>(prefab, "TopView", "Bee"), "audioClip", buzz);
		Enter(StationType.STATION_5);

		Simulator.Click(Program.FindActive("Bee"));
		Assert.True(AudioController.isPlaying(new SoundClip(buzz)));

		TestGame.Click("Board");
		Transform picture = Program.FindActive("Meadow").transform;
		// 108 screen pixels make one world unit; the picture stays over the whole screen (5 units either side).
		Simulator.Drag(picture.gameObject, new Vector2(540, 960), new Vector2(864, 1176));
		Near(new Vector3(3, 2, 0), picture.position);
		Simulator.Drag(picture.gameObject, new Vector2(540, 960), new Vector2(1620, 960));
		Near(new Vector3(5, 2, 0), picture.position);

		Simulator.Scroll(1);
		Simulator.Step(Program.FRAME_SECONDS);
		Near(new Vector3(30, 60, 1.5f), picture.localScale);
		Near(new Vector3(2.5f, 3, 5), picture.position);
		Simulator.Click(picture.gameObject);
		Simulator.Click(picture.gameObject);
		Near(new Vector3(40, 80, 2), picture.localScale);

		Transform stone = Program.FindActive("Stone").transform;
		Simulator.Drag(stone.gameObject, new Vector2(0, 0), new Vector2(10, 20));
		Near(new Vector3(6, -3, 0), stone.localEulerAngles);
		Program.Wait(1);
		Assert.True(stone.localEulerAngles.x > 40);
		TestGame.Click("BtnBack");
		TestGame.Click("Board");
		Near(Vector3.zero, stone.localEulerAngles);
	}

	#region Helpers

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

	/// <summary>The placeholder prefab of a station's minigame, to be filled before the station is entered.</summary>
	static GameObject Prefab(StationType station)
	{
		return Resources.Load<GameObject>("Prefabs/Minigames/" + station.MinigameId);
	}

	static T Add<T>(GameObject prefab, string parent, string name) where T : Component
	{
		GameObject go = new GameObject(name);
		go.transform.SetParent(prefab.transform.Find(parent), false);
		return go.AddComponent<T>();
	}

	static void Set(object target, string field, object value)
	{
		Type type = target.GetType();
		while (type.GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic) == null)
			type = type.BaseType;
		type.GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(target, value);
	}

	static void Near(Vector3 expected, Vector3 actual)
	{
		Assert.True((expected - actual).magnitude < 0.001f, actual.ToString());
	}

	static void Enter(StationType station)
	{
		GameController.Self.StationController.EnterStation(station);
		Simulator.Step(Program.FRAME_SECONDS);
	}

	static object Score(ScoreEntryType type)
	{
		return GameController.Self.ProgressTracker.Data.Find(entry => entry.Type == type).Value;
	}

	/// <summary>Enters the beehouse station and opens its game; gives the messages of the calls from then on.</summary>
	static List<string> OpenBeehouse()
	{
		GameObject prefab = Prefab(StationType.STATION_4);
		BeehouseUITest game = Add<BeehouseUITest>(prefab, "DetailView", "Beehouse");
		ParticleSystem effect = game.gameObject.AddComponent<ParticleSystem>();
		foreach (FieldInfo field in typeof(BeehouseUITest).GetFields())
			if (field.FieldType == typeof(ParticleSystem))
				field.SetValue(game, effect);
		Set(Add<MinigameTableObject>(prefab, "TopView", "House"), "detailViewObject", game);
		Enter(StationType.STATION_4);
		HangUp();
		List<string> calls = new List<string>();
		GameController.Self.PhonecallController.OnNextPhoneMessageLoaded += message => calls.Add(message.Message);
		TestGame.Click("House");
		return calls;
	}

	/// <summary>Picks the buttons one a round and gives the thermometer after each pick.</summary>
	static float[] Pick(params string[] buttons)
	{
		return Array.ConvertAll(buttons, button => {
			TestGame.Click(button);
			Program.Wait(1.1f);
			return Program.FindActive("SldThermometer").GetComponent<Slider>().value;
		});
	}

	/// <summary>Enters the biodiversity station and opens its click counter; gives the counters' panel.</summary>
	static Transform OpenCounter()
	{
		GameObject prefab = Prefab(StationType.STATION_8);
		Set(Add<MinigameTableObject>(prefab, "TopView", "Notebook"), "detailViewObject", Add<ClickCounter>(prefab, "DetailView", "Counter"));
		Enter(StationType.STATION_8);
		TestGame.Click("Notebook");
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
