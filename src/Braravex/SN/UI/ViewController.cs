/*
 * Builds and switches the game's full-screen views. The constructor finds UIRoot and its
 * MainCanvas, then for each view type reuses an instance already in the scene or instantiates a
 * prefab from Resources. It runs Init on each view, assigns a canvas and camera (the main ones
 * unless the view names its own resources) and calls PostInit. Primary views are tracked so the
 * initial view can be chosen, and SetCurrentView swaps the active view, camera and canvas
 * together. The owner must call Update every frame to handle the back key and refresh the current
 * view.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Braravex.Extensions;
using Braravex.Engine.UI;

namespace Braravex.SN.UI
{
	public class ViewController
	{
		private const string NAME_UI_ROOT = "UIRoot";
		private const string NAME_MAIN_CANVAS = "MainCanvas";
		private const string RESOURCE_VIEW_BASE_PATH = "Prefabs/UI/Views/";

		public readonly TemplateView templateView;
		public readonly MainView mainView;
		public readonly AboutView aboutView;
		public readonly SavefileView savefileView;
		public readonly Braravex.ScoreSystem.View.ScoreView scoreView;
		public readonly CameraStreamView cameraStreamView;
		public readonly BioDiversityCalculatorView bioDiversityCalculatorView;
		public readonly PanoramaView panoramaView;

		public readonly MinigamePanel minigamePanel;
		public readonly PhonecallPanel phonecallPanel;
		public readonly MapPanel mapPanel;

		public readonly Transform uiRoot;
		
		// Views that need to be closed on 'Back' and which can be views themselves
		private readonly List<PrimaryView> primaryViews;

		/// <summary>
		/// One entry per view passed through InitView. Views that are not registered fall back to
		/// the main canvas and camera in GetCanvas and GetCamera.
		/// </summary>
		private readonly Dictionary<View, Canvas> canvasMap;
		private readonly Dictionary<View, Camera> cameraMap;

		private readonly Camera mainCamera;
		private readonly Canvas mainCanvas;

		private PrimaryView currentView;

		private const int MAIN_CANVAS_SORTING_ORDER = 1;

		private Camera currentCamera;
		private Canvas currentCanvas;

		public PrimaryView CurrentView
		{
			get {
				return this.currentView;
			}
		}

		public Camera MainCamera
		{
			get {
				return this.mainCamera;
			}
		}

		public ViewController()
		{
			this.canvasMap = new Dictionary<View, Canvas> ();
			this.cameraMap = new Dictionary<View, Camera> ();

			// GameObject.Find skips inactive objects, so a missing or inactive UIRoot makes this
			// line throw.
			uiRoot = GameObject.Find(NAME_UI_ROOT).GetComponent<Transform>();
			mainCanvas = uiRoot.FindComponent<Canvas> ( NAME_MAIN_CANVAS);
			mainCanvas.sortingOrder = MAIN_CANVAS_SORTING_ORDER;

			mainCamera = Camera.main;
			currentCamera = mainCamera;
			currentCanvas = mainCanvas;
			
			this.primaryViews = new List<PrimaryView>();

			// The order of these calls fixes the order of primaryViews, which ShowInitialView
			// walks.
			templateView = InitPrimaryView<TemplateView> ();

			mainView = InitPrimaryView<MainView> ();
			aboutView = InitPrimaryView<AboutView>();
			savefileView = InitPrimaryView<SavefileView>();
            scoreView = InitPrimaryView<Braravex.ScoreSystem.View.ScoreView>();
			cameraStreamView = InitPrimaryView<CameraStreamView> ( "PnlCameraStream" );
			bioDiversityCalculatorView = InitPrimaryView<BioDiversityCalculatorView>();
			panoramaView = InitPrimaryView<PanoramaView>();
			mapPanel = InitView<MapPanel> ();

			minigamePanel = InitView<MinigamePanel> ();
			phonecallPanel = InitView<PhonecallPanel> ();

            // Fix orthographicSize - make it fit no matter what the screen size is.
            float width = mainCamera.aspect;
            // Dividing by aspect (width over height) keeps the visible half-width at the original
            // size value. For example, size 5 at aspect 0.5 becomes 10.
            mainCamera.orthographicSize /= width;

			ShowInitialView();
		}
		
		/// <summary>
		/// Sets the current view.
		/// </summary>
		/// <param name="view">The view to set as current.</param>
		public void SetCurrentView ( PrimaryView view, bool closeAnimated = true )
		{
			Debug.Log ( "SetCurrentView: " + view + ", previous: " + this.currentView );
			
			// Setting the view that is already current does nothing, so no Hide and Show pair
			// runs.
			if ( this.currentView != view ) 
			{
				// Only hide if it has been shown before
				if ( this.currentView != null ) 
				{
					// closeAnimated reaches Hide only as an entry in its args, which View.Hide
					// passes on to OnHide handlers.
					this.currentView.Hide( closeAnimated );
				}

				view.Show();

				// Set current view
				this.currentView = view;

				// Activate the current camera
				Camera newCamera = GetCamera( view );

				// Views that share one camera cause no switch; only a different camera object is
				// deactivated and replaced.
				if ( currentCamera != newCamera )
				{
					currentCamera.gameObject.SetActive(false);
					currentCamera = newCamera;
					currentCamera.gameObject.SetActive(true);

					GraphicRaycaster raycaster = currentCamera.GetComponent<GraphicRaycaster>();
					if ( raycaster != null )
					{
						raycaster.enabled = false;
						raycaster.enabled = true;
					}
				}

				// Activate the current canvas
				Canvas newCanvas = GetCanvas( view );
				
				if ( currentCanvas != newCanvas )
				{
					currentCanvas.gameObject.SetActive(false);
					currentCanvas = newCanvas;
					currentCanvas.gameObject.SetActive(true);
				}

				// Rebinds the canvas on every switch, because a canvas shared by several views may
				// have been bound to another view's camera.
				currentCanvas.worldCamera = currentCamera;
			}
		}

		public void Update()
		{
			// If we're on Android, a Back button press will be interpreted as an escape key press.
			// When pressed, we simply want to go 'back' to the view last opened.
			if (Input.GetKeyDown(KeyCode.Escape) && currentView != null)
			{
				this.currentView.OnBackPressed();
			}

			if (this.currentView != null)
			{
				// Runs after any back press, so a view that back navigation just made current is
				// updated in the same frame.
				this.currentView.UpdateView();
			}
        }

		/// <summary>
		/// Needs exactly one flagged view. A second flagged view logs an error and returns before
		/// anything is shown, and with none flagged SetCurrentView receives null.
		/// </summary>
		private void ShowInitialView ()
		{
			PrimaryView initialView = null;

			foreach ( PrimaryView view in primaryViews )
			{
				if ( view.visibleAtStart )
				{
					if ( initialView == null )
					{
						initialView = view;
					}
					else
					{
						Debug.LogError("More than one View is flagged as visibleOnStart. This is not allowed!");
						return;
					}
				}
				else
				{
					view.Hide();
				}
			}

			SetCurrentView ( initialView );
		}
		
		private T InitPrimaryView<T> ( string resourcePath = null ) where T : PrimaryView
		{
			T view = InitView<T> ( resourcePath );

            primaryViews.Add(view);

			return view;
		}
		
		private T InitView<T> ( string resourcePath = null ) where T : View
		{
			// A view already under UIRoot is reused; a prefab is loaded only when none is found.
			T view = uiRoot.TryGetComponent<T>(true);

			bool createdNewInstance = false;

			if ( view == null )
			{
				// For example, "PnlCameraStream" resolves to "Prefabs/UI/Views/PnlCameraStream".
				string prefabPath = RESOURCE_VIEW_BASE_PATH + resourcePath;

				if ( string.IsNullOrEmpty( resourcePath ) )
				{
					Debug.LogError("Can't load " + typeof( T ) + ": Not found in Scene and no resourcePath defined!" );
					// The null is returned to the constructor, which stores it in the matching
					// public field.
					return null;
				}
				
				GameObject viewPrefab = Resources.Load<GameObject>( prefabPath );

				if ( viewPrefab == null )
				{
					Debug.LogError("Can't load " + typeof( T ) + ": Not found in Scene and Resource Path is invalid: " + prefabPath );
					return null;
				}

				Debug.Log ("Instantiated " + typeof( T ) + " from Resources since it could not be found in the Scene.");
				GameObject viewInstance = GameObject.Instantiate( viewPrefab );
				view = viewInstance.transform.GetComponent<T>( true );
				createdNewInstance = true;
			}

			// The link and Init must come first, because Init is where a view sets the canvas and
			// camera paths that are read next.
			view.LinkViewController( this );
			view.Init();

			// Get Canvas for the View. Defaults to a Canvas which is not the main
			// UIRoot Canvas of the Scene if they are defined in the View
			// (by setting the canvas resource path)
			// Else, return the main Canvas.
			Canvas viewCanvas = InitializeCanvas( view );

			// Get the camera for the View. Defaults to the main camera,
			// else, if defined in the view (by setting the camera resource path)
			// This camera must be hooked to the Canvas as worldCamera.
			Camera viewCamera = InitializeCamera( view, viewCanvas );

			// Reparent the the view's transform to the canvas's transform
			if ( createdNewInstance )
			{
				// Only new instances are moved; views found in the scene keep their place. With
				// false, the view keeps its local layout values rather than its world position.
				view.transform.SetParent( viewCanvas.transform, false );
			}

			// After all setup has been done, the view can now use
			// its Camera.
			view.PostInit( this, null );

			return view;
		}

		private Canvas InitializeCanvas( View view )
		{
			Canvas canvas = null;
			
			string canvasResourcePath = view.GetCanvasResourcePath();

			if ( string.IsNullOrEmpty( canvasResourcePath ) )
			{
				canvas = this.mainCanvas;
			}
			else
			{
				// Each view that names a canvas path gets its own instance under UIRoot, named
				// like the prefab.
				GameObject canvasResource = Resources.Load<GameObject>( canvasResourcePath );
				GameObject canvasInstance = GameObject.Instantiate( canvasResource );
				canvasInstance.name = canvasResource.name;
				canvasInstance.transform.SetParent( this.uiRoot );
				canvas = canvasInstance.GetComponent<Canvas>();
			}

			// Dictionary.Add throws if the same view instance is initialized twice.
			this.canvasMap.Add( view, canvas );

			return canvas;
		}

		private Camera InitializeCamera( View view, Canvas parentCanvas )
		{
			Camera camera = null;
			
			string cameraResourcePath = view.GetCameraResourcePath();

			if ( string.IsNullOrEmpty( cameraResourcePath ) )
			{
				camera = this.mainCamera;
			}
			else
			{
				GameObject cameraResource = Resources.Load<GameObject>( cameraResourcePath );
				GameObject cameraInstance = GameObject.Instantiate( cameraResource );
				cameraInstance.name = cameraResource.name;
				camera = cameraInstance.GetComponent<Camera>();
				// Custom cameras start inactive; SetCurrentView activates one when its view
				// becomes current.
				camera.gameObject.SetActive( false );
			}

			view.OnCameraInitialized( camera );

			// If the parent Canvas doesn't have an associated worldCamera yet,
			// set this one.
			if ( parentCanvas.worldCamera == null )
			{
				parentCanvas.worldCamera = camera;
			}

			this.cameraMap.Add( view, camera );
			
			return camera;
		}
		
		private Canvas GetCanvas ( View view )
		{
			if ( this.canvasMap.ContainsKey( view ) )
			{
				return this.canvasMap[ view ];
			}
			return this.mainCanvas;
		}
		
		/// <summary>
		/// Views that never went through InitView get the main camera.
		/// </summary>
		public Camera GetCamera ( View view )
		{
			if ( this.cameraMap.ContainsKey( view ) )
			{
				return this.cameraMap[ view ];
			}
			return this.mainCamera;
		}
    }
}
