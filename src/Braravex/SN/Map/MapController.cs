/*
 * Builds and drives the trail map. The constructor sets up Online Maps: tile source, start view,
 * zoom and centre limits, and marker sort order. It then places the fixed restroom, ferry, park,
 * train-station and dotted-path markers and subscribes to GPS, station-loading and questionnaire
 * events. Every marker goes through AddMarker, which records it in markers by MarkerType, and
 * station markers are also mapped to their Station in stationMarkers. Quiz state swaps a type's
 * incomplete and complete textures, and a station is entered by tapping its marker or by a GPS fix
 * within 50 m. Positions are Vector2 with x as longitude and y as latitude.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Braravex.SN.Map.MapPathDrawerSystem;
using Braravex.SN.Stations;
using Braravex.Engine.Core;

namespace Braravex.SN.Map
{
	public class MapController
	{
		/// <summary>
		/// Tile URL template that string.Format in the constructor fills with version, style, file
		/// type and access token; the doubled braces come out as single-brace {zoom}, {x} and {y}
		/// placeholders for Online Maps to fill per tile.
		/// </summary>
		const string URL = "http://api.tiles.mapbox.com/{0}/{1}/{{zoom}}/{{x}}/{{y}}.{2}?access_token={3}";
		const string VERSION = "v4";
		const string STYLE_KEY = "YOUR_MAPBOX_MAP_ID";
		const string FILE_TYPE = "png32";
		const string ACCESS_KEY = "YOUR_MAPBOX_ACCESS_TOKEN";

		const int MIN_ZOOM = 14;
		const int MAX_ZOOM = 17;
		/// <summary>
		/// Bounding box of the trail area in degrees, which the constructor uses to limit where the
		/// map centre may go.
		/// </summary>
		const float MIN_LAT = 47.554142f;
		const float MAX_LAT = 47.57577f;
		const float MIN_LON = 7.587487f;
		const float MAX_LON = 7.607722f;

		/// <summary>
		/// Initial map centre and zoom; START_ZOOM is also the lowest allowed zoom, so zooming is
		/// limited to 14 through 17.
		/// </summary>
		const float START_LAT = 47.56659f;
		const float START_LON = 7.597673f;
		const int START_ZOOM = 14;

		const float HALF = 0.5f;


		/// <summary>
		/// Every marker created through AddMarker, grouped by type so UpdateMarkerState can
		/// retexture all markers of one type at once.
		/// </summary>
		Dictionary<MarkerType, List<OnlineMapsMarker>> markers;
		/// <summary>
		/// Holds only markers created for loaded stations, mapping a tapped or nearby marker back
		/// to its Station.
		/// </summary>
		Dictionary<OnlineMapsMarker, Station> stationMarkers;

		OnlineMaps api;

		public MapController ()
		{
			api = OnlineMaps.instance;
			api.customProviderURL = string.Format (URL, VERSION, STYLE_KEY, FILE_TYPE, ACCESS_KEY);
			api.position = new Vector2 (START_LON, START_LAT);
			api.zoom = START_ZOOM;
			// Sorts markers by the MarkerLayer stored in each marker's customData, so default,
			// path and station markers keep a consistent order.
			OnlineMapsTileSetControl.instance.markerComparer = new MarkerComparer ();
			api.zoomRange = new OnlineMapsRange (START_ZOOM, MAX_ZOOM);
			// Takes latitude before longitude, unlike the (longitude, latitude) Vector2 positions
			// used everywhere else in this class.
			api.positionRange = new OnlineMapsPositionRange (MIN_LAT, MIN_LON, MAX_LAT, MAX_LON, OnlineMapsPositionRangeType.center);


			OnlineMapsLocationService.instance.OnLocationChanged += OnLocationChanged;

			// Station markers are created in OnStationLoaded as stations arrive, so stationMarkers
			// is empty right after construction.
			GameController.Self.StationController.OnStationLoaded += OnStationLoaded;

			// Both dictionaries must exist before the marker setup calls below, because AddMarker
			// writes into markers.
			markers = new Dictionary<MarkerType, List<OnlineMapsMarker>> ();
			stationMarkers = new Dictionary<OnlineMapsMarker, Station> ();

			AddStadtNatourMarkers ();
			AddExtendedMarkers ();
			AddPathMarkers ();


			// The layer change is deferred one frame through SlaveMB, so it applies to the map's
			// child objects as they exist then rather than at construction time.
			SlaveMB.Self.ExecuteNextFrame (delegate {
				api.gameObject.SetLayerRecursively ("Map");
			});

			// Keeps station icons in step with quiz completion from now on.
			GameController.Self.StationController.QuestionnaireController.OnQuestionnaireStateChanged += HandleOnQuestionnaireStateChanged;
		}

		/// <summary>
		/// Hands Online Maps the object whose drag gestures pan the map.
		/// </summary>
		public void InitializeDragTarget (GameObject target)
		{
			OnlineMapsControlBase.instance.targetMapDrag = target;
		}

		#region Station states

		/// <summary>
		/// Re-reads the saved completion state of every station type and applies it. Each type's
		/// MarkerType must already have a marker in markers, which holds once its station has
		/// loaded; UpdateMarkerState indexes the dictionary directly, and a missing key throws
		/// KeyNotFoundException.
		/// </summary>
		public void ForceRefreshMarkerStates ()
		{
			StationType[] all = StationType.ALL;
			foreach (var station in all) {
				RefreshMarkerState (station);
			}
		}

		/// <summary>
		/// Looks up the questionnaire for a station type and its saved completion flag, then
		/// retextures all markers of that type.
		/// </summary>
		void RefreshMarkerState (StationType stationType)
		{
			MarkerType markerType = stationType.MarkerType;
			var controller = GameController.Self.StationController.QuestionnaireController;
			var questionnaire = controller.QuestionnaireDB.GetQuestionnaire (stationType);
			bool state = controller.QuestionnaireDB.GetQuestionnaireState (questionnaire);

			UpdateMarkerState (controller, markerType, state);
		}

		/// <summary>
		/// Maps the changed questionnaire back to its station type, so finishing a quiz switches
		/// the icon at once.
		/// </summary>
		void HandleOnQuestionnaireStateChanged (Braravex.QuestionnaireSystem.Control.QuestionnaireController controller, Braravex.QuestionnaireSystem.Model.Questionnaire questionnaire, bool state)
		{
			var stationType = controller.QuestionnaireDB.GetStationType (questionnaire);
			MarkerType markerType = stationType.MarkerType;
			UpdateMarkerState (controller, markerType, state);
		}

		/// <summary>
		/// Sets every marker of markerType to the complete or incomplete texture, so stations
		/// sharing a MarkerType switch together. When no completed texture was loaded,
		/// TextureComplete returns the incomplete one and the icon looks unchanged.
		/// </summary>
		void UpdateMarkerState (Braravex.QuestionnaireSystem.Control.QuestionnaireController controller, MarkerType markerType, bool state)
		{
			var markerList = markers [markerType];
			foreach (var marker in markerList) {
				if (state) {
					marker.texture = markerType.TextureComplete;
				} else {
					marker.texture = markerType.TextureIncomplete;
				}
			}
		}

		#endregion

		#region Marker setup functions

		/// <summary>
		/// Fixed restroom and ferry markers on the default layer, without colliders.
		/// </summary>
		void AddStadtNatourMarkers ()
		{
			AddMarker (new Vector2 (7.5925922f, 47.55699f), MarkerType.RESTROOM, "Toilette", false, MarkerLayer.DEFAULT);
			AddMarker (new Vector2 (7.5916266f, 47.55602f), MarkerType.RESTROOM, "Toilette", false, MarkerLayer.DEFAULT);
			AddMarker (new Vector2 (7.5894027f, 47.557213f), MarkerType.RESTROOM, "Toilette", false, MarkerLayer.DEFAULT);
			AddMarker (new Vector2 (7.5886893f, 47.558773f), MarkerType.RESTROOM, "Toilette", false, MarkerLayer.DEFAULT);
			AddMarker (new Vector2 (7.588366f, 47.55987f), MarkerType.RESTROOM, "Toilette", false, MarkerLayer.DEFAULT);
			AddMarker (new Vector2 (7.590625f, 47.560673f), MarkerType.RESTROOM, "Toilette", false, MarkerLayer.DEFAULT);
			AddMarker (new Vector2 (7.592655f, 47.559658f), MarkerType.RESTROOM, "Toilette", false, MarkerLayer.DEFAULT);
			AddMarker (new Vector2 (7.5946937f, 47.558144f), MarkerType.RESTROOM, "Toilette", false, MarkerLayer.DEFAULT);
			AddMarker (new Vector2 (7.5966945f, 47.557358f), MarkerType.RESTROOM, "Toilette", false, MarkerLayer.DEFAULT);
			AddMarker (new Vector2 (7.59766f, 47.558254f), MarkerType.RESTROOM, "Toilette", false, MarkerLayer.DEFAULT);
			AddMarker (new Vector2 (7.5890555f, 47.55469f), MarkerType.RESTROOM, "Toilette", false, MarkerLayer.DEFAULT);
			AddMarker (new Vector2 (7.5943446f, 47.55115f), MarkerType.RESTROOM, "Toilette", false, MarkerLayer.DEFAULT);
			AddMarker (new Vector2 (7.6016507f, 47.563892f), MarkerType.RESTROOM, "Toilette", false, MarkerLayer.DEFAULT);
			AddMarker (new Vector2 (7.6078305f, 47.566174f), MarkerType.RESTROOM, "Toilette", false, MarkerLayer.DEFAULT);
			AddMarker (new Vector2 (7.604824f, 47.574497f), MarkerType.RESTROOM, "Toilette", false, MarkerLayer.DEFAULT);

			AddMarker (new Vector2 (7.5872593f, 47.56224f), MarkerType.FERRY, "Klingentalfähre", false, MarkerLayer.DEFAULT);
			AddMarker (new Vector2 (7.5933695f, 47.557316f), MarkerType.FERRY, "Münsterfähre", false, MarkerLayer.DEFAULT);
			AddMarker (new Vector2 (7.602489f, 47.555973f), MarkerType.FERRY, "St. Alban-Fähre", false, MarkerLayer.DEFAULT);
			AddMarker (new Vector2 (7.583928f, 47.56942f), MarkerType.FERRY, "St. Johanns-Fähre", false, MarkerLayer.DEFAULT);
		}

		/// <summary>
		/// Several of these coordinates lie outside the MIN/MAX box; AddMarker places them anyway,
		/// because it does no bounds check.
		/// </summary>
		void AddExtendedMarkers ()
		{
			AddMarker(new Vector2(7.5816693f,47.559067f), MarkerType.PARK, "Botanischer Garten der Universität Basel", false, MarkerLayer.DEFAULT);
			AddMarker(new Vector2(7.5919943f,47.528454f), MarkerType.PARK, "Batterieanlage", false, MarkerLayer.DEFAULT);
			AddMarker(new Vector2(7.6171193f,47.557655f), MarkerType.PARK, "Birsköpfli", false, MarkerLayer.DEFAULT);
			AddMarker(new Vector2(7.5989165f,47.546894f), MarkerType.PARK, "Christoph-Merian-Park", false, MarkerLayer.DEFAULT);
			AddMarker(new Vector2(7.5906606f,47.549522f), MarkerType.PARK, "Elisabethenanlage", false, MarkerLayer.DEFAULT);
			AddMarker(new Vector2(7.6009674f,47.571117f), MarkerType.PARK, "Erlenmatt Park", false, MarkerLayer.DEFAULT);
			AddMarker(new Vector2(7.5939293f,47.573277f), MarkerType.PARK, "Horburgpark", false, MarkerLayer.DEFAULT);
			AddMarker(new Vector2(7.5705514f,47.565456f), MarkerType.PARK, "Kannenfeld Park", false, MarkerLayer.DEFAULT);
			AddMarker(new Vector2(7.583791f,47.54237f), MarkerType.PARK, "Margarethenpark", false, MarkerLayer.DEFAULT);
			AddMarker(new Vector2(7.613404f,47.535355f), MarkerType.PARK, "Merian Gärten", false, MarkerLayer.DEFAULT);
			AddMarker(new Vector2(7.614595f,47.53097f), MarkerType.PARK, "Park im Grünen", false, MarkerLayer.DEFAULT);
			AddMarker(new Vector2(7.6218023f,47.557964f), MarkerType.PARK, "Rheinpark", false, MarkerLayer.DEFAULT);
			AddMarker(new Vector2(7.5966687f,47.547497f), MarkerType.PARK, "Rosenfeldpark", false, MarkerLayer.DEFAULT);
			AddMarker(new Vector2(7.602862f,47.563972f), MarkerType.PARK, "Rosentalanlage", false, MarkerLayer.DEFAULT);
			AddMarker(new Vector2(7.5745153f,47.552685f), MarkerType.PARK, "Schuetzenmatt Park", false, MarkerLayer.DEFAULT);
			AddMarker(new Vector2(7.610474f,47.55881f), MarkerType.PARK, "Solitude Park", false, MarkerLayer.DEFAULT);
			AddMarker(new Vector2(7.5819826f,47.567905f), MarkerType.PARK, "St. Johanns Park", false, MarkerLayer.DEFAULT);
			AddMarker(new Vector2(7.607244f,47.573933f), MarkerType.PARK, "Tierpark Lange Erlen", false, MarkerLayer.DEFAULT);
			AddMarker(new Vector2(7.653352f,47.57531f), MarkerType.PARK, "Wenken Park", false, MarkerLayer.DEFAULT);
			AddMarker(new Vector2(7.5790434f,47.54753f), MarkerType.PARK, "Zoo Basel", false, MarkerLayer.DEFAULT);

			AddMarker(new Vector2(7.589852f,47.547714f), MarkerType.TRAINSTATION, "Bahnhof SBB", false, MarkerLayer.DEFAULT);
			AddMarker(new Vector2(7.607383f,47.567413f), MarkerType.TRAINSTATION, "Badischer Bahnhof", false, MarkerLayer.DEFAULT);
		}

		/// <summary>
		/// Draws the walking route as dots through MapPathDrawer. The drawer calls back into
		/// AddMarker, so the dots land in markers under MarkerType.PATH.
		/// </summary>
		void AddPathMarkers ()
		{
			MapPathDrawer drawer = new MapPathDrawer (AddMarker);

			// Route points in walking order as (longitude, latitude); dots are spread along each
			// straight segment between neighbouring points.
			Vector2[] waypoints = {
				new Vector2(7.591778f,47.556236f),
				new Vector2(7.591692f,47.556736f),
				new Vector2(7.5927706f,47.55675f),
				new Vector2(7.592502f,47.556885f),
				new Vector2(7.592615f,47.557007f),
				new Vector2(7.5925074f,47.55707f),
				new Vector2(7.5925827f,47.55712f),
				new Vector2(7.5928884f,47.556942f),
				new Vector2(7.594476f,47.558258f),
				new Vector2(7.5968475f,47.557346f),
				new Vector2(7.5972767f,47.557205f),
				new Vector2(7.597899f,47.557007f),
				new Vector2(7.5990252f,47.556873f),
				new Vector2(7.600817f,47.55687f),
				new Vector2(7.600844f,47.55706f),
				new Vector2(7.6027107f,47.55714f),
				new Vector2(7.602346f,47.557148f),
				new Vector2(7.602314f,47.558784f),
				new Vector2(7.6033545f,47.55881f),
				new Vector2(7.6032796f,47.55982f),
				new Vector2(7.6030755f,47.559795f),
				new Vector2(7.602915f,47.560947f),
				new Vector2(7.6025925f,47.560955f),
				new Vector2(7.6024103f,47.561203f),
				new Vector2(7.602582f,47.561302f),
				new Vector2(7.602861f,47.561275f),
				new Vector2(7.6028395f,47.56165f),
				new Vector2(7.602335f,47.561874f),
				new Vector2(7.601949f,47.562214f),
				new Vector2(7.601745f,47.562576f),
				new Vector2(7.6014876f,47.562874f),
				new Vector2(7.602303f,47.56328f),
				new Vector2(7.6033115f,47.564568f),
				new Vector2(7.601831f,47.566124f),
				new Vector2(7.6008763f,47.56714f),
				new Vector2(7.6000714f,47.568287f),
				new Vector2(7.599932f,47.568413f),
				new Vector2(7.599921f,47.57006f),
				new Vector2(7.600243f,47.57023f),
				new Vector2(7.6006722f,47.57118f),
				new Vector2(7.600286f,47.572464f),
				new Vector2(7.5997605f,47.573963f),
				new Vector2(7.600726f,47.57426f),
				new Vector2(7.6006613f,47.574505f),
				new Vector2(7.6031933f,47.57468f),
				new Vector2(7.6033006f,47.574623f),
				new Vector2(7.6039443f,47.574722f),
				new Vector2(7.60417f,47.573994f),
				new Vector2(7.6055646f,47.573906f),
				new Vector2(7.6058545f,47.57415f)
			};

			// With 0.015 km spacing, a segment gets about one dot every 15 m, and never fewer than
			// two.
			drawer.Draw (0.015f, MarkerType.PATH, waypoints);
		}
		#endregion

		#region Stations

		/// <summary>
		/// Adds a collidable marker on the STATION layer for the loaded station and records it for
		/// taps and GPS checks, then applies its saved quiz state.
		/// </summary>
		void OnStationLoaded (Station station)
		{
			var stationMarker = AddMarker (new Vector2 (station.Type.Longitude, station.Type.Latitude), station.Type.MarkerType, station.Name, true, MarkerLayer.STATION);
			stationMarkers.Add (stationMarker, station);

			// This works here because AddMarker above has just put a marker of this type into
			// markers, which UpdateMarkerState indexes directly.
			RefreshMarkerState (station.Type);
		}

		#endregion

		/// <summary>
		/// Central factory for all markers. Each one starts with the incomplete texture, stores its
		/// layer in customData for MarkerComparer, is visible only within its type's zoom range,
		/// and gets the click handler. The list for a type is created on first use, and colliders
		/// are on only when asked for, which in this class means station markers.
		/// </summary>
		OnlineMapsMarker AddMarker (Vector2 markerPosition, MarkerType markerType, string label, bool enableCollision = false, MarkerLayer layer = MarkerLayer.DEFAULT)
		{
			var marker = api.AddMarker (markerPosition, markerType.TextureIncomplete, label);
			marker.customData = layer;
			marker.range = new OnlineMapsRange (markerType.MinRange, markerType.MaxRange);
			marker.scale = markerType.Scale;
			marker.align = OnlineMapsAlign.Center;
			marker.OnClick += OnMarkerClick;
			marker.ColliderEnabled = enableCollision;

			if (!markers.ContainsKey (markerType)) {
				markers.Add (markerType, new List<OnlineMapsMarker> ());
			}
			markers [markerType].Add (marker);
			return marker;
		}

		/// <summary>
		/// Every marker carries this handler, but only markers found in stationMarkers do anything;
		/// taps on restrooms, parks or path dots are only logged.
		/// </summary>
		void OnMarkerClick (OnlineMapsMarkerBase marker)
		{
			Debug.Log ("OnMarkerClick " + marker.label);
			if (stationMarkers.ContainsKey ((OnlineMapsMarker)marker)) {
				Station station = stationMarkers [(OnlineMapsMarker)marker];
				GameController.Self.StationController.EnterStation (station);
			}
		}

		/// <summary>
		/// Enters a station only when the player moves into range. InRange stays true while the
		/// player remains within 50 m, so later fixes don't enter it again, and it is cleared on
		/// leaving so a return counts again. For example, fixes at 80, 40, 30, 70 and 20 m enter at
		/// 40 m and again at 20 m.
		/// </summary>
		void OnLocationChanged (Vector2 location)
		{
			Debug.Log ("OnLocationChanged");
			foreach (var pair in stationMarkers) {
				var isInsideMarker = IsLocationInsideMarker (location, pair.Key);
				if (isInsideMarker && !pair.Value.InRange) {
					Debug.Log ("GPS Enter station");
					GameController.Self.StationController.EnterStation (pair.Value);
					pair.Value.InRange = true;
				} else if (!isInsideMarker && pair.Value.InRange) {
					Debug.Log ("GPS Exit station");
					pair.Value.InRange = false;
				}
			}
		}

		/// <summary>
		/// Haversine great-circle distance between the fix and the marker, with y passed as
		/// latitude before x as longitude; the 0.05 km threshold gives a 50 m radius.
		/// </summary>
		public static bool IsLocationInsideMarker (Vector2 location, OnlineMapsMarker marker)
		{
			var coordinateFrom = new HaversineFormula.Position (location.y, location.x);
			var coordinateTo = new HaversineFormula.Position (marker.position.y,
				                   marker.position.x);
			var distance = HaversineFormula.Haversine.Distance (coordinateFrom, coordinateTo,
				               HaversineFormula.DistanceType.Kilometers);
			return distance < 0.05;
		}

		/// <summary>
		/// Expects (longitude, latitude), like every other position here.
		/// </summary>
		public void CenterOn (Vector2 position)
		{
			Debug.Log ("CenterOn" + position);
			api.position = position;
		}

		public void CenterOnLocation ()
		{
			// Centres the map on the location service's current position.
			CenterOn (OnlineMapsLocationService.instance.position);
		}
	}
}
