// Stand-in for the Online Maps asset's controls: keep the drag target and the marker sort order.
using System.Collections.Generic;
using UnityEngine;

public class OnlineMapsControlBase : MonoBehaviour
{
	public static OnlineMapsControlBase instance {
		get { return OnlineMapsTileSetControl.instance; }
	}

	public GameObject targetMapDrag;
}

public class OnlineMapsTileSetControl : OnlineMapsControlBase
{
	static OnlineMapsTileSetControl current;
	IComparer<OnlineMapsMarker> comparer;

	public new static OnlineMapsTileSetControl instance {
		get {
			if (current == null) OnlineMaps.CreateMap ();
			return current;
		}
	}

	public IComparer<OnlineMapsMarker> markerComparer {
		get { return comparer; }
		set {
			comparer = value;
			var map = GetComponent<OnlineMaps> ();
			if (map != null) map.SortMarkers ();
		}
	}

	void Awake ()
	{
		current = this;
	}
}
