// Stand-in for the Online Maps asset's map component: stores the view settings and the markers, draws nothing.
using System.Collections.Generic;
using UnityEngine;

public class OnlineMaps : MonoBehaviour
{
	static OnlineMaps current;

	// A scene singleton: when none is alive (e.g. after a scene reload) a new "Map" object with all three components is made.
	public static OnlineMaps instance {
		get {
			if (current == null) CreateMap ();
			return current;
		}
	}

	internal static void CreateMap ()
	{
		var go = new GameObject ("Map");
		go.AddComponent<OnlineMaps> ();
		go.AddComponent<OnlineMapsTileSetControl> ();
		go.AddComponent<OnlineMapsLocationService> ();
	}

	public List<OnlineMapsMarker> markers = new List<OnlineMapsMarker> ();
	public Vector2 position;
	public int zoom;
	public OnlineMapsRange zoomRange;
	public OnlineMapsPositionRange positionRange;
	public string customProviderURL;

	void Awake ()
	{
		current = this;
	}

	// Markers are sorted when the map redraws, as the asset does: customData is usually set after AddMarker.
	void Update ()
	{
		SortMarkers ();
	}

	public OnlineMapsMarker AddMarker (Vector2 position, Texture2D texture, string label = "")
	{
		var marker = new OnlineMapsMarker { position = position, texture = texture, label = label };
		markers.Add (marker);
		SortMarkers ();
		return marker;
	}

	// Stable insertion sort with the control's markerComparer, if any.
	internal void SortMarkers ()
	{
		var control = GetComponent<OnlineMapsTileSetControl> ();
		var comparer = control == null ? null : control.markerComparer;
		if (comparer == null) return;
		for (int i = 1; i < markers.Count; i++) {
			var m = markers [i];
			int j = i - 1;
			for (; j >= 0 && comparer.Compare (markers [j], m) > 0; j--) markers [j + 1] = markers [j];
			markers [j + 1] = m;
		}
	}
}

public enum OnlineMapsAlign { Center }

public enum OnlineMapsPositionRangeType { center }

public class OnlineMapsRange
{
	public float min;
	public float max;

	public OnlineMapsRange (float min, float max)
	{
		this.min = min;
		this.max = max;
	}
}

public class OnlineMapsPositionRange
{
	public OnlineMapsPositionRange (float minLat, float minLng, float maxLat, float maxLng, OnlineMapsPositionRangeType type)
	{
	}
}
