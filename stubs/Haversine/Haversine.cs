// The Haversine formula: great-circle distance on a sphere of the Earth's mean radius (real maths, not a stand-in).
using System;

namespace HaversineFormula
{
	public enum DistanceType { Kilometers }

	public struct Position
	{
		public double Latitude, Longitude;

		public Position (double latitude, double longitude)
		{
			Latitude = latitude;
			Longitude = longitude;
		}
	}

	public static class Haversine
	{
		const double EARTH_RADIUS_KM = 6371;

		public static double Distance (Position pos1, Position pos2, DistanceType type)
		{
			return DistanceKm (pos1.Longitude, pos1.Latitude, pos2.Longitude, pos2.Latitude);
		}

		// Arguments are longitude before latitude, in degrees.
		public static double DistanceKm (double lon1, double lat1, double lon2, double lat2)
		{
			double dLat = ToRadians (lat2 - lat1), dLon = ToRadians (lon2 - lon1);
			double a = Math.Pow (Math.Sin (dLat / 2), 2) + Math.Cos (ToRadians (lat1)) * Math.Cos (ToRadians (lat2)) * Math.Pow (Math.Sin (dLon / 2), 2);
			return 2 * EARTH_RADIUS_KM * Math.Asin (Math.Min (1, Math.Sqrt (a)));
		}

		static double ToRadians (double degrees)
		{
			return degrees * Math.PI / 180;
		}
	}
}
