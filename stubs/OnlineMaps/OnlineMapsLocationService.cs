// Stand-in for the Online Maps asset's location service: reports Input.location fixes through OnLocationChanged.
using System;
using UnityEngine;

public class OnlineMapsLocationService : MonoBehaviour
{
	static OnlineMapsLocationService current;

	public static OnlineMapsLocationService instance {
		get {
			if (current == null) OnlineMaps.CreateMap ();
			return current;
		}
	}

	public Vector2 position;
	public Action<Vector2> OnLocationChanged;
	bool started;

	void Awake ()
	{
		current = this;
	}

	void Update ()
	{
		if (!started) {
			Input.location.Start ();
			started = true;
		}
		if (Input.location.status != LocationServiceStatus.Running) return;
		var data = Input.location.lastData;
		var p = new Vector2 (data.longitude, data.latitude);
		if (p == position) return;
		position = p;
		if (OnLocationChanged != null) OnLocationChanged (position);
	}
}
