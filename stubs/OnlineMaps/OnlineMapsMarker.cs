// Stand-in for the Online Maps asset's markers: plain data; the host taps one by calling OnClick.
using System;
using UnityEngine;

public class OnlineMapsMarkerBase
{
	public string label;
	public Vector2 position;
	public OnlineMapsRange range;
	public float scale = 1;
	public object customData;
	public Action<OnlineMapsMarkerBase> OnClick;
}

public class OnlineMapsMarker : OnlineMapsMarkerBase
{
	public Texture2D texture;
	public OnlineMapsAlign align;
	public bool ColliderEnabled;
}
