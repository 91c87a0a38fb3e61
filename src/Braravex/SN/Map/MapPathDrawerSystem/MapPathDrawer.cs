/*
 * Turns a list of waypoints into a dotted line of markers, created through a callback supplied by
 * the owner. It then thins the dots by zoom so fewer show as the map zooms out. Draw walks
 * consecutive waypoint pairs, CreateLine spaces the dots along each pair, and every dot is created
 * on the PATH layer without a label or collider.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Braravex.SN.Map.MapPathDrawerSystem
{
	public class MapPathDrawer
	{
		public delegate OnlineMapsMarker CreateMarkerHandler (Vector2 position, MarkerType markerType, string label, bool enableCollision, MarkerLayer markerLayer);

		CreateMarkerHandler createMarkerAction;


		public MapPathDrawer (CreateMarkerHandler createMarkerAction)
		{
			this.createMarkerAction = createMarkerAction;
		}

		/// <summary>
		/// Only markers after index 0 are thinned. zoomDimmer is 2 plus the number of trailing zero
		/// bits of the index, capped at the type's zoom span, which is 6 for the defaults. Each dot
		/// stays visible from maxZoom minus zoomDimmer up to maxZoom, so odd dots show at 16 to 18,
		/// multiples of 2 from 15, and multiples of 4 from 14. Index 0 keeps the full range of 12
		/// to 18.
		/// </summary>
		public List<OnlineMapsMarker> Draw (float markerDistanceKm, MarkerType markerType, params Vector2[] waypoints)
		{
			var path = new List<OnlineMapsMarker> ();
			for (int i = 0; i < waypoints.Length - 1; i++) {
				Vector2 start = waypoints [i];
				Vector2 end = waypoints [i + 1];
				path.AddRange (CreateLine (start, end, markerDistanceKm, markerType));
			}

			int minZoom = markerType.MinRange;
			int maxZoom = markerType.MaxRange;
			int range = maxZoom - minZoom;
			for (int i = 1; i < path.Count; i++) {
				OnlineMapsMarker m = path [i];
				int zoomDimmer = 0;
				int divisor = 1;
				int result = 0;

				while (result == 0 && zoomDimmer < range) {
					result = i % divisor;

					zoomDimmer++;
					divisor *= 2;
				}
				m.range = new OnlineMapsRange (m.range.max - zoomDimmer, m.range.max);
			}
			return path;
		}


		/// <summary>
		/// Places dots at t = i/pointCount for i below pointCount, so each segment includes its
		/// start but not its end, and the final waypoint gets no dot. For example, a 0.05 km
		/// segment at 0.015 km spacing gives floor(3.33) = 3 dots, at t = 0, 1/3 and 2/3.
		/// </summary>
		List<OnlineMapsMarker> CreateLine (Vector2 start, Vector2 end, float markerDistanceKm, MarkerType markerType)
		{
			var distanceKm = (float)HaversineFormula.Haversine.DistanceKm (start.x, start.y, end.x, end.y);
			var pointCount = Mathf.Max (2, Mathf.FloorToInt (distanceKm / markerDistanceKm));

			var distDir = (end - start);

			var list = new List<OnlineMapsMarker> ();
			for (int i = 0; i < pointCount; i++) {
				var t = (float)i / pointCount;
				var markerPosition = start + distDir * t;
				list.Add (AddMarker (markerPosition, markerType));
			}
			return list;
		}

		OnlineMapsMarker AddMarker (Vector2 markerPosition, MarkerType markerType, bool superSize = false)
		{
			var marker = createMarkerAction.Invoke (markerPosition, markerType, null, false, MarkerLayer.PATH);

			if (superSize) {
				marker.scale *= 1.2f;
			}

			return marker;
		}
	}
}
