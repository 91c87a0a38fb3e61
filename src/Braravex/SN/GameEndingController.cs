using Braravex.Engine.Core;
using Braravex.Engine.UI;
using Braravex.SN.PhonecallSystem;
using Braravex.SN.Stations;



namespace Braravex.SN
{
	/// <summary>
	/// Handles the ending sequence, i.e. loads the ending scene once
	/// a station is left after all stations have been completed.
	/// </summary>
	public class GameEndingController
	{
		private bool completedFlag;

		
		public GameEndingController()
		{
		}
		
		
		public void RegisterEventHandlers(StationController stationController, PhonecallController phonecallController)
		{
			stationController.OnAllStationsCompleted += HandleOnAllStationsCompleted;
			stationController.OnStationLeft += HandleOnStationLeft;
		}

		
		private void HandleOnStationLeft (Station obj)
		{
			if (completedFlag)
			{
				SlaveMB.Self.ExecuteDelayed(delegate {
					UnityEngine.Application.LoadLevel("EndingScene");
				}, 1);
				
				completedFlag = false;
			}
		}


		private void HandleOnAllStationsCompleted(StationController stationController)
		{
			completedFlag = true;
		}
	}
}
