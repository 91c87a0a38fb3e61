/*
 * Tests the map built at game start and the GPS handling around it: marker counts and layer order,
 * entering stations by tap or by walking within range, centring, walked distance, a fixed-location
 * provider, the debug view, the path-dot drawer and the marker comparer. Positions are set through
 * the simulator, with kilometres converted to degrees of latitude by the constant below.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using Braravex;
using Braravex.Engine.Core;
using Braravex.Engine.GPS;
using Braravex.Engine.IO;
using Braravex.SN.Map;
using Braravex.SN.Map.MapPathDrawerSystem;
using Braravex.SN.ProgressTracking;
using Braravex.SN.Stations;
using Braravex.SN.UI;
using UnityEngine;
using Xunit;

public class MapTests
{
	// Station 1 (STN_NAME_1), and a point 400 m south of it, far from every station.
	const float STATION_LAT = 47.5568f, STATION_LON = 7.592793f, AWAY_LAT = 47.5532f;
	/// <summary>
	/// Kilometres per degree on a sphere of radius 6371 km, about 111.19, so a distance in km
	/// divided by it gives degrees of latitude.
	/// </summary>
	const double KM_PER_DEGREE = 6371 * Math.PI / 180;

	[Fact]
	public void StartBuildsTheSortedMapWithOneStationMarkerPerStation()
	{
		TestGame.Start();
		List<OnlineMapsMarker> markers = OnlineMaps.instance.markers;

		Assert.Equal(15, markers.FindAll(m => m.texture.name == "Icon_Restroom" && m.label == "Toilette").Count);
		Assert.Equal(4, markers.FindAll(m => m.texture.name == "Icon_Ferry").Count);
		Assert.Equal(20, markers.FindAll(m => m.texture.name == "Icon_Park").Count);
		Assert.Single(markers, m => m.label == "Badischer Bahnhof" && m.texture.name == "Icon_Trainstation");
		Assert.Contains(markers, m => m.texture.name == "Icon_Path_White" && (MarkerLayer)m.customData == MarkerLayer.PATH);
		foreach (StationType type in StationType.ALL)
		{
			OnlineMapsMarker station = Assert.Single(markers, m => m.label == type.Name);
			Assert.Equal(new Vector2(type.Longitude, type.Latitude), station.position);
			Assert.Same(type.MarkerType.TextureIncomplete, station.texture);
			Assert.True(station.ColliderEnabled);
		}
		// No marker may have a lower layer than the one before it, and the last must be a station.
		for (int i = 1; i < markers.Count; i++)
			Assert.True((MarkerLayer)markers[i - 1].customData <= (MarkerLayer)markers[i].customData);
		Assert.Equal(MarkerLayer.STATION, markers[markers.Count - 1].customData);
	}

	[Fact]
	public void TappingAStationMarkerEntersTheStationAndOtherMarkersDoNothing()
	{
		TestGame.Start();
		// TapMarker also returns true for a toilet marker. Only the station marker sets a current
		// station and opens the minigame panel after one frame.
		Assert.True(Program.TapMarker("Toilette"));
		Assert.Null(GameController.Self.StationController.CurrentStation);
		Assert.Null(Program.FindActive("PnlMinigameTop"));

		Assert.True(Program.TapMarker("STN_NAME_1"));
		Simulator.Step(Program.FRAME_SECONDS);

		Assert.Equal(StationType.STATION_1, GameController.Self.StationController.CurrentStation.Type);
		Assert.NotNull(Program.FindActive("PnlMinigameTop"));
	}

	[Fact]
	public void GpsEntersAStationWithin50MetresOnceUntilThePlayerLeavesAndComesBackAndIsOffInside()
	{
		TestGame.Start();
		// 52 m north stays outside the 50 m range, while 48 m north enters station 1, and GPS is
		// off while inside.
		GoTo(STATION_LAT + (float)(0.052 / KM_PER_DEGREE), STATION_LON);
		Assert.Null(GameController.Self.StationController.CurrentStation);
		GoTo(STATION_LAT + (float)(0.048 / KM_PER_DEGREE), STATION_LON);
		Station station = GameController.Self.StationController.CurrentStation;
		Assert.Equal(StationType.STATION_1, station.Type);
		Assert.NotNull(Program.FindActive("PnlMinigameTop"));
		Assert.False(GameController.Self.LocationProvider.IsGPSActive);

		TestGame.Click("BtnAbandon");
		Program.Wait(1);
		Assert.True(GameController.Self.LocationProvider.IsGPSActive);
		// After abandoning, GPS resumes, but standing almost on the station does not re-enter it.
		// The player must first leave range, 400 m south, and come back.
		GoTo(STATION_LAT + 0.0001f, STATION_LON);
		Assert.Null(GameController.Self.StationController.CurrentStation);

		GoTo(AWAY_LAT, STATION_LON);
		Assert.False(station.InRange);
		GoTo(STATION_LAT, STATION_LON);
		Assert.Same(station, GameController.Self.StationController.CurrentStation);
	}

	[Fact]
	public void CenterButtonCentresTheMapOnTheLocationServicePosition()
	{
		TestGame.Start();
		GoTo(AWAY_LAT, STATION_LON);
		TestGame.Click("BtnCenter");

		Assert.Equal(new Vector2(STATION_LON, AWAY_LAT), OnlineMaps.instance.position);
	}

	[Fact]
	public void DistanceWalkedBetweenUpdatesIsCappedAt100MetresAndSaved()
	{
		TestGame.Start();
		// Updates come every 3 s from t = 3; the first fix starts the walk, not a jump from the fixless (0, 0).
		GoTo(AWAY_LAT, STATION_LON);
		Program.Wait(3);
		// Trace: the 50 m step counts in full, and the 300 m jump from there counts as 100 m,
		// giving the 0.15 km read back from saved progress.
		GoTo(AWAY_LAT - (float)(0.05 / KM_PER_DEGREE), STATION_LON);
		Program.Wait(3);
		GoTo(AWAY_LAT - (float)(0.35 / KM_PER_DEGREE), STATION_LON);
		Program.Wait(14);

		SNProgress saved = GameController.Self.IoHandler.Load<SNProgress>(new FileType("Progress", true, "1.0.0"));
		Assert.Equal(0.15, saved.distanceWalkedKm, 3);
	}

	[Fact]
	public void AProviderOnAFixedLocationKeepsItWhileTheGpsMoves()
	{
		Simulator.Reset();
		CustomTime.Update();
		// The provider starts on a fixed location at the station. After 30 frames of 0.1 s with
		// the simulated GPS 400 m away, its point is still on the station.
		GPSLocationProvider provider = new GPSLocationProvider(1, 15, new GeoPoint(0, 0), true);
		provider.UpdateFixLocation(new GeoPoint(STATION_LON, STATION_LAT));
		Simulator.SetLocation(AWAY_LAT, STATION_LON);
		for (int frame = 0; frame < 30; frame++)
		{
			Simulator.Step(0.1f);
			CustomTime.Update();
			provider.Update();
		}

		Assert.Equal(STATION_LAT, provider.CurrentGeoPoint.Latitude);
	}

	[Fact]
	public void DebugViewShowsTheCoordinatesAccuracyAndAgeOfTheLastUpdate()
	{
		TestGame.Start();
		FieldInfo field = typeof(GameController).GetField("debugView", BindingFlags.NonPublic | BindingFlags.Instance);
		((DebugView)field.GetValue(GameController.Self)).Show();
		Simulator.SetLocation(47.55f, 7.59f, 8);
		// After the wait, the view shows the last update's coordinates as formatted, the accuracy
		// in metres, and an age of at most 2 s.
		Program.Wait(4);

		Assert.Equal("Lon: 7.5900 / Lat: 47.549", TestGame.Text("TxtGPSCoordinates"));
		Assert.Equal("8 m", TestGame.Text("TxtGPSAccuracy"));
		Assert.InRange(int.Parse(TestGame.Text("TxtGPSTime").Replace(" s", "")), 0, 2);
	}

	[Fact]
	public void PathDrawerPutsADotEvery15MetresAndThinsThemByZoom()
	{
		MapPathDrawer drawer = new MapPathDrawer((position, type, label, collision, layer) =>
			new OnlineMapsMarker { position = position, range = new OnlineMapsRange(type.MinRange, type.MaxRange), customData = layer });
		Vector2 start = Vector2.zero, middle = new Vector2(0, (float)(0.61 / KM_PER_DEGREE));
		// Dots are 0.015 km apart along two segments: 0.61 km north, then a short 0.00005-degree
		// hop.
		List<OnlineMapsMarker> path = drawer.Draw(0.015f, MarkerType.PATH, start, middle, middle + new Vector2(0, 0.00005f));

		// 0.61 km gives 40 dots, 5.6 m the minimum of 2; each segment starts at its first waypoint.
		Assert.Equal(42, path.Count);
		Assert.Equal(middle, path[40].position);
		// Minimum zoom is 16 at odd indices, 15 at 2 and 6, 14 at 4, 13 at 8, and 12 at 0, 16 and
		// 32. So at zoom 14 only every fourth dot shows, and at 12 every sixteenth.
		Assert.Equal(new[] { 12f, 16, 15, 16, 14, 16, 15, 16, 13 }, path.GetRange(0, 9).ConvertAll(m => m.range.min));
		Assert.Equal(12, path[16].range.min);
		Assert.Equal(12, path[32].range.min);
		Assert.All(path, m => Assert.Equal(18, m.range.max));
		Assert.All(path, m => Assert.Equal(MarkerLayer.PATH, m.customData));
	}

	[Fact]
	public void MarkerComparerOrdersDefaultPathStationAndTiesMarkersWithoutLayer()
	{
		MarkerComparer comparer = new MarkerComparer();
		OnlineMapsMarker none = new OnlineMapsMarker(), path = Layer(MarkerLayer.PATH);

		Assert.True(comparer.Compare(Layer(MarkerLayer.DEFAULT), path) < 0);
		Assert.True(comparer.Compare(Layer(MarkerLayer.STATION), path) > 0);
		Assert.Equal(0, comparer.Compare(Layer(MarkerLayer.PATH), path));
		Assert.Equal(0, comparer.Compare(none, path));
		Assert.Equal(0, comparer.Compare(path, none));
	}

	/// <summary>
	/// The comparer and the map sort read the layer from customData, so a bare marker with only
	/// that field set is enough.
	/// </summary>
	private static OnlineMapsMarker Layer(MarkerLayer layer)
	{
		return new OnlineMapsMarker { customData = layer };
	}

	/// <summary>
	/// Moves the simulated GPS and steps one frame so the game picks up the new position.
	/// </summary>
	private static void GoTo(float latitude, float longitude)
	{
		Simulator.SetLocation(latitude, longitude);
		Simulator.Step(Program.FRAME_SECONDS);
	}
}
