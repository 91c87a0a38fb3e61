/*
 * The host's part of the game, which Unity plays in the real app: it sets the persistent data
 * folder, builds the scenes' objects that carry the game's own scripts (the loading scene, which
 * activates the main scene with its views and GameInit; the ending scene) and the minigame prefabs'
 * contents, starts in the loading scene, then steps frames and reads commands from standard input, one a line:
 *   click NAME (or shown TEXT) | key KEYCODE | gps LAT LON | marker LABEL | webcam on|off | wait SECONDS | show | quit
 * Everything else the scene holds comes from the stand-in's placeholder rules.
 */
using System;
using System.Globalization;
using System.IO;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Braravex;
using Braravex.Engine.UI;
using Braravex.SN;
using Braravex.SN.Stations;
using Braravex.SN.Stations.Minigames;
using Braravex.SN.UI;
using Braravex.ScoreSystem.View;
using Braravex.Unity.Engine;

public static class Program
{
	public const float FRAME_SECONDS = 1f / 30f;

	public static int Main(string[] args)
	{
		if (args.Length > 0)
			Simulator.PersistentDataPath = Path.GetFullPath(args[0]);
		Simulator.SceneBuilder = BuildScene;
		FillMinigamePrefabs();
		Simulator.LoadScene("LoadingScene");
		Simulator.Step(FRAME_SECONDS);

		string line;
		while (!Simulator.QuitRequested && (line = Console.ReadLine()) != null)
		{
			string[] words = line.Trim().Split(' ', 2);
			string argument = words.Length > 1 ? words[1].Trim() : "";
			switch (words[0])
			{
				case "": break;
				case "click":
					GameObject target = FindActive(argument) ?? FindText(argument);
					if (target == null || !(Simulator.Click(target) || ClickBeside(target)))
						Console.WriteLine("> nothing to click: " + argument);
					Simulator.Step(FRAME_SECONDS);
					break;
				case "key":
					Simulator.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), argument, true));
					Simulator.Step(FRAME_SECONDS);
					break;
				case "gps":
					string[] coordinates = argument.Split(' ', StringSplitOptions.RemoveEmptyEntries);
					Simulator.SetLocation(float.Parse(coordinates[0], CultureInfo.InvariantCulture),
						float.Parse(coordinates[1], CultureInfo.InvariantCulture));
					Simulator.Step(FRAME_SECONDS);
					break;
				case "marker":
					if (!TapMarker(argument))
						Console.WriteLine("> no marker: " + argument);
					Simulator.Step(FRAME_SECONDS);
					break;
				case "webcam":
					Simulator.WebCamAuthorized = argument != "off";
					break;
				case "wait":
					Wait(float.Parse(argument, CultureInfo.InvariantCulture));
					break;
				case "show":
					foreach (string entry in Screen())
						Console.WriteLine("> " + entry);
					break;
				case "quit":
					return 0;
				default:
					Console.WriteLine("> unknown command: " + line);
					break;
			}
		}
		return 0;
	}

	/// <summary>Builds a scene by name, as Unity loads it; the main scene for any other name.</summary>
	public static void BuildScene(string name)
	{
		if (name == "LoadingScene")
		{
			BuildLoadingScene();
			return;
		}
		if (name == "EndingScene")
		{
			AddLeaves(new GameObject("Canvas").AddComponent<Canvas>().gameObject).AddComponent<EndingAnimationMB>();
			return;
		}
		Transform uiRoot = new GameObject("UIRoot").transform;
		AddView<TemplateView>(uiRoot, "TemplateView");
		MainView mainView = AddView<MainView>(uiRoot, "MainView");
		mainView.visibleAtStart = true;
		AddView<MapPanel>(mainView.transform, "PnlMap");
		AddView<MinigamePanel>(mainView.transform, "PnlMinigame");
		AboutView aboutView = AddView<AboutView>(uiRoot, "AboutView");
		AddView<SavefileView>(uiRoot, "SavefileView");
		foreach (PrimaryView view in new PrimaryView[] { aboutView, AddView<ScoreView>(uiRoot, "ScoreView"),
			AddView<CameraStreamView>(uiRoot, "CameraStreamView"), AddView<BioDiversityCalculatorView>(uiRoot, "BioDiversityCalculatorView"),
			AddView<PanoramaView>(uiRoot, "PanoramaView") })
			view.previousView = mainView;
		AddView<PhonecallPanel>(uiRoot, "PhonecallPanel");
		new GameObject("GameInit").AddComponent<GameInit>();
	}

	/// <summary>The loading scene: AppInitializerMB with the fields a scene file sets before its
	/// Awake, the loading bar, and the canvas whose leaves LoadingViewMB slides away.</summary>
	private static void BuildLoadingScene()
	{
		GameObject initialization = new GameObject("ApplicationInitialization");
		initialization.SetActive(false);
		AppInitializerMB initializer = initialization.AddComponent<AppInitializerMB>();
		Set(initializer, "entryScene", "MainScene");
		Set(initializer, "requireManualActivation", true);
		initialization.SetActive(true);
		new GameObject("LoadingBar").AddComponent<LoadingBarViewMB>();
		AddLeaves(new GameObject("LoadingScreenCanvas")).AddComponent<LoadingViewAnimationAttacherMB>();
	}

	/// <summary>Fills the minigame prefabs, placeholders on the stand-in, with the table and detail
	/// objects that the prefab files hold, their fields set as those files set them.</summary>
	public static void FillMinigamePrefabs()
	{
		GameObject pfalz = Prefab(StationType.STATION_1);
		Set(Add<MinigameTableShowTextObject>(pfalz, "TopView", "Sign"), "localizationKey", "S1_AT1");
		MinigameTableShowPolaroidObject photo = Add<MinigameTableShowPolaroidObject>(pfalz, "TopView", "Photo");
		Set(photo, "localizationKey", "S1_AT2");
		Set(photo, "sprite", Resources.Load<Sprite>("Sprites/Minigames/Photo"));

		Add<MinigameTableAudioObject>(Prefab(StationType.STATION_3), "TopView", "Radio").SoundClipPath = "Rhein";
		// Blank as all sounds here, but as long as a recording, so that it can be stopped.
		Resources.Load<AudioClip>("Sounds/Rhein").length = 30;

		GameObject bienenhotel = Prefab(StationType.STATION_4);
		BeehouseUITest beehouse = Add<BeehouseUITest>(bienenhotel, "DetailView", "Beehouse");
		ParticleSystem effect = beehouse.gameObject.AddComponent<ParticleSystem>();
		foreach (FieldInfo field in typeof(BeehouseUITest).GetFields())
			if (field.FieldType == typeof(ParticleSystem))
				field.SetValue(beehouse, effect);
		Set(Add<MinigameTableObject>(bienenhotel, "TopView", "House"), "detailViewObject", beehouse);

		GameObject erlenmatt = Prefab(StationType.STATION_6);
		Set(Add<MinigameTableObject>(erlenmatt, "TopView", "Board"), "detailViewObject", Add<MinigameDetailObject>(erlenmatt, "DetailView", "Detail"));
		MinigamePannable meadow = Add<MinigamePannable>(erlenmatt, "DetailView/Detail", "Meadow");
		meadow.gameObject.AddComponent<MinigameZoomable>();
		meadow.transform.localScale = new Vector3(20, 40, 1);
		Add<MinigameRotatable>(erlenmatt, "DetailView/Detail", "Stone");
		Set(Add<MinigameTableSoundTrigger>(erlenmatt, "TopView", "Bee"), "audioClip", Resources.Load<AudioClip>("Sounds/Buzz"));

		Add<MinigameTablePanoramaViewer>(Prefab(StationType.STATION_7), "TopView", "Viewer").texture = new Cubemap();

		GameObject tierpark = Prefab(StationType.STATION_8);
		Set(Add<MinigameTableObject>(tierpark, "TopView", "Notebook"), "detailViewObject", Add<ClickCounter>(tierpark, "DetailView", "Counter"));
		Add<MinigameTableBeeVisionObject>(tierpark, "TopView", "BeeEyes");
		Add<MinigameTableBioDiversityCalculatorObject>(tierpark, "TopView", "Calculator");
	}

	/// <summary>The prefab of a station's minigame.</summary>
	public static GameObject Prefab(StationType station)
	{
		return Resources.Load<GameObject>("Prefabs/Minigames/" + station.MinigameId);
	}

	private static T Add<T>(GameObject prefab, string parent, string name) where T : Component
	{
		GameObject child = new GameObject(name);
		child.transform.SetParent(prefab.transform.Find(parent), false);
		return child.AddComponent<T>();
	}

	/// <summary>Sets a serialized field, public or private, as a scene or prefab file does.</summary>
	public static void Set(object target, string field, object value)
	{
		Type type = target.GetType();
		BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
		while (type.GetField(field, flags) == null)
			type = type.BaseType;
		type.GetField(field, flags).SetValue(target, value);
	}

	private static GameObject AddLeaves(GameObject canvas)
	{
		for (int i = 1; i <= 3; i++)
		{
			GameObject leaves = new GameObject("ImgLeaves" + i);
			leaves.transform.SetParent(canvas.transform, false);
			leaves.AddComponent<SlidingImageMB>();
		}
		return canvas;
	}

	private static T AddView<T>(Transform parent, string name) where T : View
	{
		GameObject view = new GameObject(name);
		view.transform.SetParent(parent, false);
		return view.AddComponent<T>();
	}

	public static void Wait(float seconds)
	{
		for (float waited = 0; waited < seconds - FRAME_SECONDS / 2; waited += FRAME_SECONDS)
			Simulator.Step(FRAME_SECONDS);
	}

	/// <summary>The active object of that name, the last one made when there are several.</summary>
	public static GameObject FindActive(string name)
	{
		return FindLast<Transform>(transform => transform.name == name);
	}

	/// <summary>The last active Text that shows this text, e.g. an answer's label.</summary>
	public static GameObject FindText(string shown)
	{
		return FindLast<Text>(text => text.text == shown);
	}

	private static GameObject FindLast<T>(Predicate<T> match) where T : Component
	{
		GameObject found = null;
		foreach (T component in UnityEngine.Object.FindObjectsOfType<T>())
			if (match(component))
				found = component.gameObject;
		return found;
	}

	/// <summary>A text laid beside a button, such as a tab's label, passes the click on to it.</summary>
	private static bool ClickBeside(GameObject text)
	{
		Transform parent = text.transform.parent;
		for (int i = 0; parent != null && i < parent.childCount; i++)
			if (parent.GetChild(i).gameObject != text && Simulator.Click(parent.GetChild(i).gameObject))
				return true;
		return false;
	}

	public static bool TapMarker(string label)
	{
		OnlineMapsMarker marker = OnlineMaps.instance.markers.Find(m => m.label == label);
		if (marker == null || marker.OnClick == null)
			return false;
		marker.OnClick(marker);
		return true;
	}

	/// <summary>Each active Text's object name and text.</summary>
	public static string[] Screen()
	{
		Text[] texts = UnityEngine.Object.FindObjectsOfType<Text>();
		return Array.ConvertAll(texts, text => text.name + ": " + text.text);
	}
}
