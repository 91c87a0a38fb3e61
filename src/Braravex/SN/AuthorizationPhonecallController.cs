/*
 * Asks the player for missing permissions through phonecalls. Whenever the camera stream view is
 * shown without webcam authorization, the camera call is started one second later. Once per
 * registration, 15 seconds after RegisterEventHandlers, the GPS call is queued if the location
 * provider reports GPS inactive. Both calls come from PhonecallLibrary and go through
 * GameController.Self.
 */
using System;
using Braravex.Engine.UI;
using Braravex.Engine.Core;
using Braravex.SN.PhonecallSystem;
using Braravex.Unity.Engine.Audio;



namespace Braravex.SN
{
	public class AuthorizationPhonecallController
	{
		private const float GPS_WARNING_TRIGGER_TIME = 15;

		private readonly Phonecall webcamAuthorizationPhonecall;
		private readonly Phonecall gpsAuthorizationPhonecall;

		public AuthorizationPhonecallController()
		{
			webcamAuthorizationPhonecall = PhonecallLibrary.NO_CAMERA;
			gpsAuthorizationPhonecall = PhonecallLibrary.NO_GPS;
		}


		public void RegisterEventHandlers(GameController gameController)
		{
			gameController.ViewController.cameraStreamView.OnShow += HandleOnShowCameraStreamView;

			SlaveMB.Self.ExecuteDelayed(delegate {
				TryStartGPSAuthorizationPhonecall(gameController.LocationProvider);
			}, GPS_WARNING_TRIGGER_TIME);
		}



		private void HandleOnShowCameraStreamView(View view, object[] data)
		{
			bool hasCameraAccess = UnityEngine.Application.HasUserAuthorization(UnityEngine.UserAuthorization.WebCam);

			if (!hasCameraAccess)
			{
				SlaveMB.Self.ExecuteDelayed(new Action(StartCameraAuthorizationPhonecall), 1);
			}
		}


		private void StartCameraAuthorizationPhonecall()
		{
			GameController.Self.StartPhonecall(webcamAuthorizationPhonecall);
		}


		private void TryStartGPSAuthorizationPhonecall(Braravex.Engine.GPS.GPSLocationProvider locationProvider)
		{
			// Checked only at that moment; turning GPS off later does not start the call again.
			bool isGPSActive = locationProvider.IsGPSActive;

			if (!isGPSActive)
			{
				SlaveMB.Self.ExecuteDelayed(delegate {
					GameController.Self.StartPhonecall(gpsAuthorizationPhonecall);
				}, 1);
			}
		}

	}
}
