/*
 * Wraps Unity's location service and turns its readings into GeoPoint values for listeners. The
 * constructor starts the service, takes the last reading as the starting point and registers
 * UpdateLocation on an ActionTimer, which Update advances. Each reading, or a point passed to
 * UpdateFixLocation, goes through UpdateCurrentGeoPoint, which first reports the distance from the
 * previous point and then the new point. With useFixLocation set, timer ticks are ignored and only
 * UpdateFixLocation moves the position.
 */
using Braravex.Utility.EventSystems;
using System;
using UnityEngine;

namespace Braravex.Engine.GPS
{
	public class GPSLocationProvider
	{
		private readonly ActionTimer updateTimer;
		private GeoPoint currentGeoPoint;
		private readonly bool useFixLocation;

		private const bool DEBUG_TEST_GPS_IN_EDITOR = true;

		public event Action<GeoPoint> OnLocationUpdated;
		public event Action<double> OnDistanceWalkedKm;

		public GeoPoint CurrentGeoPoint
		{
			get { return currentGeoPoint; }
		}

		public float HorizontalAccuracy
		{
			get { return currentGeoPoint.Accuracy; }
		}

		public double CurrentTimeStamp
		{
			get { return currentGeoPoint.TimeStamp; }
		}

		public DateTime CurrentDateTime
		{
			get { return currentGeoPoint.DateTime; }
		}

		public bool IsGPSActive
		{
			get
			{
				return Input.location.status == LocationServiceStatus.Running;
			}
		}

		public GPSLocationProvider(float updateInterval, float desiredAccuracyMeters, GeoPoint fallbackGeoPoint, bool useFixLocation = false)
		{
			this.useFixLocation = useFixLocation;
			updateTimer = new ActionTimer();
			//Start location scanning
			Input.location.Start(desiredAccuracyMeters);

			//Assign initial point. Does not trigger distance walked-event.
			currentGeoPoint = new GeoPoint(Input.location.lastData);
			updateTimer.Fire(UpdateLocation, updateInterval, -1);

			if (OnLocationUpdated != null)
			{
				OnLocationUpdated(currentGeoPoint);
			}
		}

		public void Update()
		{
			updateTimer.Update();
		}

		public double GetDistanceKm(GeoPoint other)
		{
			return currentGeoPoint.GetDistanceKm(other);
		}

		/// <summary>
		/// Start here passes no accuracy, unlike the constructor's call with desiredAccuracyMeters.
		/// </summary>
		public void SetGPSActive(bool active)
		{
			if (active)
			{
				Input.location.Start();
			}else{
				Input.location.Stop();
			}
		}

		public void UpdateFixLocation(GeoPoint geoPoint)
		{
			UpdateCurrentGeoPoint(geoPoint);
		}

		private void UpdateLocation()
		{
			if (useFixLocation)
			{
				return;
			}

			var geoPoint = new GeoPoint(Input.location.lastData);
			UpdateCurrentGeoPoint(geoPoint);
		}

		private void UpdateCurrentGeoPoint(GeoPoint geoPoint)
		{
			//A point without a fix (time stamp 0, while the service initializes) is no start of a walk.
			var distanceKm = currentGeoPoint.TimeStamp == 0 ? 0 : currentGeoPoint.GetDistanceKm(geoPoint);
			// The distance is taken before currentGeoPoint is replaced, so distance listeners
			// still see the old point through CurrentGeoPoint; the event fires even when the
			// distance is 0.
			if (OnDistanceWalkedKm != null)
			{
				OnDistanceWalkedKm(distanceKm);
			}

			currentGeoPoint = geoPoint;
			if (OnLocationUpdated != null)
			{
				OnLocationUpdated(currentGeoPoint);
			}
		}
	}
}
