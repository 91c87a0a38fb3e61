/*
 * Immutable geographic position with a timestamp in epoch seconds and a horizontal accuracy, used
 * for distance calculations and display strings. Shorter constructors chain to the full one,
 * defaulting accuracy to 0 and the timestamp to the current epoch second.
 */
using HaversineFormula;
using System;
using UnityEngine;

namespace Braravex
{
	public class GeoPoint
	{
		private readonly double longitude;
		private readonly double latitude;
		private readonly long timeStamp;
		private readonly float accuracy;

		public GeoPoint(double longitude, double latitude, long timeStamp, float accuracy)
		{
			this.longitude = longitude;
			this.latitude = latitude;
			this.timeStamp = timeStamp;
			this.accuracy = accuracy;
		}

		public GeoPoint(double longitude, double latitude, long timeStamp) : this(longitude, latitude, timeStamp, 0)
		{}

		public GeoPoint(double longitude, double latitude, float accuracy) : this(longitude, latitude, EpochTime.CurrentSeconds, accuracy)
		{}

		public GeoPoint(double longitude, double latitude) : this(longitude, latitude, EpochTime.CurrentSeconds, 0)
		{}

		/// <summary>
		/// Unity's timestamp is a double in seconds; the cast drops the fraction, e.g. 1500.9
		/// becomes 1500.
		/// </summary>
		public GeoPoint(LocationInfo locationInfo) : this(locationInfo.longitude, locationInfo.latitude, (long)locationInfo.timestamp, locationInfo.horizontalAccuracy)
		{}

		public double Longitude
		{
			get { return longitude; }
		}

		public double Latitude
		{
			get { return latitude; }
		}

		public float LongitudeFloat
		{
			get { return (float)longitude; }
		}

		public float LatitudeFloat
		{
			get { return (float)latitude; }
		}

		public long TimeStamp
		{
			get { return timeStamp; }
		}

		public DateTime DateTime
		{
			get { return EpochTime.DateTimeFromSeconds(timeStamp); }
		}

		public float Accuracy
		{
			get { return accuracy; }
		}

		public double GetDistanceKm(GeoPoint other)
		{
			return Haversine.DistanceKm(longitude, latitude, other.longitude, other.latitude);
		}

		public override string ToString()
		{
			return string.Format("[GeoPoint: Longitude={0}, Latitude={1}, DateTime={2}, Accuracy={3}]", Longitude, Latitude, DateTime, Accuracy);
		}

		/// <summary>
		/// Cuts each number's text, not its value, to six characters, sign and decimal point
		/// included: 13.404954 gives 13.404 and -122.4194 gives -122.4. The text follows the
		/// current culture's number format.
		/// </summary>
		public string GetCoordinateString()
		{
			var longString = Longitude.ToString();
			if (longString.Length > 6) {
				longString = longString.Remove(6);
			}

			var latString = Latitude.ToString();
			if (latString.Length > 6) {
				latString = latString.Remove(6);
			}
			
			return string.Format("Lon: {0} / Lat: {1}", longString, latString);
		}
	}
}
