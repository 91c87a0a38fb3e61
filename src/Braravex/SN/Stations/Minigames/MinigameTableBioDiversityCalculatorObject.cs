/*
 * Table object whose click switches to the biodiversity calculator view. Re-implementing
 * IPointerClickHandler routes clicks here instead of to the base HandleOnActivate.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using Braravex.Engine.Core;

namespace Braravex.SN.Stations.Minigames
{
	public class MinigameTableBioDiversityCalculatorObject : MinigameTableObject, IPointerClickHandler
	{
		public override void Init(Minigame minigame)
		{
			base.Init(minigame);
		}

		public void OnPointerClick(PointerEventData eventData)
		{
			GameController.Self.ViewController.SetCurrentView(GameController.Self.ViewController.bioDiversityCalculatorView);	
		}

		private void Update()
		{
		}
	}
}
