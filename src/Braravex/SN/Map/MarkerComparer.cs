/*
 * Orders markers by the MarkerLayer in their customData, lower values first; when either marker
 * has no customData, the two count as equal.
 */
using System.Collections.Generic;

namespace Braravex.SN.Map
{
	public class MarkerComparer : IComparer<OnlineMapsMarker>
	{

		public MarkerComparer ()
		{
		}

		public int Compare (OnlineMapsMarker m1, OnlineMapsMarker m2)
		{
			if (m1.customData != null && m2.customData != null) {
				var l1 = (MarkerLayer)m1.customData;
				var l2 = (MarkerLayer)m2.customData;

				if (l1 > l2) {
					return 1;
				}
				if (l1 < l2) {
					return -1;
				}
				return 0;
			}
			return 0;
		}
	}
}
