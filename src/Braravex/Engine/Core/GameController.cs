/*
 * Builds and wires the whole game when constructed. It picks a debug or release config by whether
 * the editor is running, runs the test controller and sets the language. It then creates the
 * shared services and the view controller, attaches the listener controllers, and finally opens
 * either the intro or the welcome-back phonecall. The most recently constructed instance is
 * exposed through the static Self property, which other classes use to reach these services.
 * Update must be called regularly by whoever owns the instance, because it drives time, views,
 * input and GPS.
 */
using System;
using UnityEngine;
using Braravex.Extensions;
using Braravex.Unity.Engine.Localization;
using Braravex.SN;
using Braravex.SN.Stations;
using Braravex.SN.UI;
using Braravex.SN.PhonecallSystem;
using Braravex.Testing;
using Braravex.SN.IO;
using Braravex.Unity.Engine.Audio;
using Braravex.Utility.EventSystems;
using Braravex.QuestionnaireSystem.Control;
using Braravex.SN.ProgressTracking;
using Braravex.SN.Map;
using Braravex.Engine.GPS;



namespace Braravex.Engine.Core
{
	public class GameController
	{
		//*******************************************************************
		#region Constants

		private const bool SHOW_DEBUG_VIEW = false;

		private const bool DEBUG_OVERRIDE_LANGUAGE = false;
		private const string DEBUG_LANGUAGE_CODE = "de";

		#endregion


		//*******************************************************************
		#region Members

		private static GameController self;

		/// <summary>
		/// Set to PersistentDebugConfig inside the editor and to ReleaseConfig in builds; its
		/// loader, saver, logging level and hideDebugUI feed the other services.
		/// </summary>
		private readonly SNConfig config;
		private readonly ViewController viewController;
		private readonly StationController stationController;
		private readonly PhonecallController phonecallController;
		private readonly MapController mapController;
		private readonly StoppableSoundController stoppableSoundController;

		private readonly System.Random random;
		private readonly HashHandler hashHandler;
		private readonly ColorPalette palette;
		private readonly InputActionHandler inputActionHandler;
		private readonly SN_IOHandler ioHandler;
		private readonly Ticker ticker;
		private readonly SNProgressTracker progressTracker;
		private readonly SNAudioController audioController;
		private readonly GPSLocationProvider locationProvider;
		private readonly DebugView debugView;

		#endregion


		//*******************************************************************
		#region Init

		public GameController()
		{
			// The calls are static and outlive the scene: a reloaded game drops the previous game's handler.
			if (self != null)
				PhonecallLibrary.WELCOME_BACK.OnAnswerSelected -= self.HandleOnAnswerSelected;
			// Assigned before anything else, because listeners registered later in this
			// constructor (for example SNAudioController) reach the controllers through
			// GameController.Self.
			self = this;

			// ---------------------------------------------------
			// !!! config
			// ---------------------------------------------------
			if (Application.isEditor)
				config = new PersistentDebugConfig();
			else
				config = new ReleaseConfig();

			// The tests run on every construction, including after a progress reset reloads the
			// scene.
			TestController testController = new TestController(config.loggingLevel);
			testController.Run();
			
			
			
			
			// ---------------------------------------------------
			// !!! localization
			// ---------------------------------------------------
			string systemLanguage = Application.systemLanguage.ToString();
			// Turns Unity's SystemLanguage enum name into a language code through the I2
			// localization manager.
			string languageCode = I2.Loc.LocalizationManager.GetLanguageCode(systemLanguage);


			// An empty code leaves whatever language is already active unchanged.
			if (languageCode != String.Empty)
				LocalizationKey.SetLanguage(languageCode);




			// ---------------------------------------------------
			// !!! basic init
			// ---------------------------------------------------
			ticker = new Ticker(1, true);
			random = new System.Random();
			ioHandler = new SN_IOHandler(config.loader, config.saver);
			hashHandler = new HashHandler();

			palette
				= new DefaultColorPalette();

			phonecallController = new PhonecallController();
			locationProvider = new GPSLocationProvider(3, 15, new GeoPoint(0, 0));
			audioController = new SNAudioController();
			stoppableSoundController = new StoppableSoundController();
			stationController = new StationController();
			mapController = new MapController();
			// Fills the station dictionary; StationController has already created its minigame and
			// questionnaire controllers in its own constructor.
			stationController.LoadStations();
			inputActionHandler = new InputActionHandler();

			
			// ------------------------------------
			// !!! ADD INPUT ACTIONS
			// ------------------------------------
			inputActionHandler.AddAction(KeyCode.F1,
				delegate { Debug.Log("InputActionHandler Test"); });

			inputActionHandler.AddAction(KeyCode.P,
				delegate { CapsuleGames.Screenshot.Take(); });

			

			progressTracker = new SNProgressTracker(10);

			// Created after all services, so views can reach them through Self.
			viewController = new ViewController();
			// ---------------------
			// AFTER THIS LINE:
			// the view controller is ready. no more
			// functionality should be resolved here.
			// instead, use listeners.
			// ---------------------
			

			// -----------------
			// !!! post init
			// -----------------
			CheckGameIntegrity();
			
			Debug.Log("GameController initialized. Config: " + config.ToString());


			// Requires an object named PnlDebug with a DebugView component in the loaded scene;
			// GameObject.Find returns null otherwise and the next call throws.
			debugView = GameObject.Find("PnlDebug").GetComponent<DebugView>();
			debugView.Init();
			debugView.Hide();


			// -----------------
			// CONTROLLER LISTENERS
			// -----------------

			AuthorizationPhonecallController apc
				= new AuthorizationPhonecallController();
			// Subscribes to the camera-view show event and schedules the one-off GPS check, so the
			// local instance stays reachable through those delegates.
			apc.RegisterEventHandlers(this);



			GameEndingController gameEndingController
				= new GameEndingController();
			gameEndingController.RegisterEventHandlers(stationController, phonecallController);

			// Must run after stationController and viewController are assigned, since its handlers
			// attach to their events via Self.
			audioController.RegisterEventHandlers(this);


			// The map drag target is located by name under the map panel's RectTransform.
			mapController.InitializeDragTarget(
				ViewController.
				mapPanel.
				RectTransform.
				FindComponent<Transform>("ImgMapMockup").
				gameObject);
			

			// A first start shows the intro call; every later start shows the welcome-back call
			// with its reset option.
			if (ioHandler.Prefs.IsFirstAppStart)
				StartNewGame();
			else ResumeGame();
		}

		#endregion



		//*******************************************************************
		#region Properties


		public static GameController Self
		{
			// Returns the last constructed GameController, or null before the first one.
			get { return self; }
		}
		



		public GPSLocationProvider LocationProvider
		{
			get { return locationProvider; }
		}
		public System.Random Random
		{
			get { return random; }
		}
		public HashHandler HashHandler
		{
			get { return hashHandler; }
		}		
		public ColorPalette Palette
		{
			get { return palette; }
		}		
		public StoppableSoundController StoppableSoundController
		{
			get { return stoppableSoundController; }
		}
		public ViewController ViewController
		{
			get { return viewController; }
		}
		public StationController StationController
		{
			get { return stationController; }
		}
		public PhonecallController PhonecallController
		{
			get { return phonecallController; }
		}
		public MapController MapController
		{
			get { return mapController; }
		}
		public SN_IOHandler IoHandler
		{
			get { return ioHandler; }
		}
		public bool HideDebugUI
		{
			// Read from the config each time, not cached.
			get { return Config.hideDebugUI; }
		}
		public Ticker Ticker
		{
			get { return ticker; }
		}


		public SNProgressTracker ProgressTracker
		{
			get { return progressTracker; }
		}


		#endregion


		public void EndApplication()
		{
			Application.Quit();
		}



		public SNConfig Config
		{
			get { return config; }
		}


		public void ResumeGame()
		{
			viewController.SetCurrentView(viewController.mainView, true);

			Phonecall welcomeBackScreen = PhonecallLibrary.WELCOME_BACK;
			// Subscribed on a static library call, which is why the constructor removes the
			// previous instance's handler before reassigning self.
			welcomeBackScreen.OnAnswerSelected 
				+= HandleOnAnswerSelected;

			viewController.phonecallPanel.StartPhonecall(welcomeBackScreen);
		}

		public void StartNewGame()
		{
			viewController.SetCurrentView(viewController.mainView, true);
			// No handler is attached here, so the intro call cannot trigger a progress reset.
			viewController.phonecallPanel.StartPhonecall(PhonecallLibrary.INTRO_FULLSCREEN);
		}


		public void Update()
		{
			// Custom time is advanced first, followed by views, input actions and the GPS
			// provider, in that order.
			CustomTime.Update();
			viewController.Update();
			inputActionHandler.Update();
			locationProvider.Update();
		}


		public void StartPhonecall(Phonecall phonecall, Action<Phonecall> onPhonecallComplete = null)
		{
			// Rejects null here, before it reaches the phonecall panel.
			if (phonecall == null)
				throw new ArgumentNullException("phonecall");

			viewController.phonecallPanel.StartPhonecall(phonecall, onPhonecallComplete);
		}


		private void CheckGameIntegrity()
		{
		}


		void OnApplicationPause(bool paused)
		{
			if (paused)
			{

			}
			else
			{
				CheckGameIntegrity();
			}
		}


		private void OnApplicationQuit()
		{

		}



		/// <summary>
		/// Reacts only to the answer whose uid is ANSWER_CONFIRM_RESET_PROGRESS; it wipes saved
		/// data, stops all audio and reloads the current scene, and all other answers are ignored.
		/// </summary>
		private void HandleOnAnswerSelected(Phonecall phonecall, DialogueSystem.Answer answer)
		{
			if (answer.GetUid() == "ANSWER_CONFIRM_RESET_PROGRESS")
			{
				Debug.Log("RESET PROGRESS");
				ioHandler.ResetAll();
				AudioController.StopAll();
				
				// This is ugly but we assume we are in the mainScene
				// right now! Hence relading the currently
				// loaded scene will start the game from scratch.
				Application.LoadLevel(Application.loadedLevel);
			}
		}


	}
}
