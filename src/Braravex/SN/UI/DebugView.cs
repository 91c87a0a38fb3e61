/*
 * Debug overlay that shows the latest GPS fix's coordinates and accuracy, plus how many seconds
 * ago that fix was taken. Fixes arrive through the location provider's OnLocationUpdated event and
 * set the labels and lastUpdateTime. Update refreshes the age label about once per second. Init
 * must run before the first refresh, because Update writes to txtGPSTime.
 */
using Braravex.Engine.Core;
using Braravex.Extensions;
using System;
using UnityEngine;
using UnityEngine.UI;
using Text = UnityEngine.UI.Text;

namespace Braravex.SN.UI {
  
  public class DebugView : MonoBehaviour {

    private const float UPDATE_INTERVAL = 1.0f;
    /// <summary>
    /// Seconds accumulated since the last refresh of the age label.
    /// </summary>
    private float updateCounter = 0;

    private Text txtGPSCoordinates;
    private Text txtGPSAccuracy;

    private Text txtGPSTime;
    private DateTime lastUpdateTime;

    public DebugView() {

    }

    public void Init() {

      this.txtGPSCoordinates = this.transform.FindComponent<Text>("TxtGPSCoordinates");
      this.txtGPSAccuracy = this.transform.FindComponent<Text>("TxtGPSAccuracy");
      this.txtGPSTime = this.transform.FindComponent<Text>("TxtGPSTime");

      GameController.Self.LocationProvider.OnLocationUpdated += this.OnGPSLocationProviderUpdated;
    }

    public void Show() {
      this.transform.gameObject.SetActive(true);
    }

    public void Hide() {
      this.transform.gameObject.SetActive(false);
    }

    public void Update() {
      this.updateCounter  += Time.deltaTime;

      if (this.updateCounter > UPDATE_INTERVAL) {
        // Subtracting instead of resetting keeps the leftover time, so refreshes do not drift; for
        // example 1.03 becomes 0.03.
        this.updateCounter -= UPDATE_INTERVAL;

        // A default DateTime means no fix has arrived yet, so the age is shown as "?".
        if (this.lastUpdateTime == default(DateTime)) {
          this.txtGPSTime.text = "?";
        } else {
          TimeSpan diff = DateTime.UtcNow - this.lastUpdateTime;
          // The age is rounded to whole seconds; for example 4.6 s is shown as "5 s".
          int timeSinceLastUpdate = Mathf.RoundToInt((float)diff.TotalSeconds);
          this.txtGPSTime.text = timeSinceLastUpdate.ToString() + " s";
        }
      }
    }

    private void OnGPSLocationProviderUpdated(GeoPoint geoPoint) {
      this.txtGPSCoordinates.text = geoPoint.GetCoordinateString();
      this.txtGPSAccuracy.text = geoPoint.Accuracy.ToString() + " m";
      // The fix's own timestamp is stored, not the time it was received, so the age label counts
      // from when the fix was taken.
      this.lastUpdateTime = geoPoint.DateTime;
    }
  }
}
