/*
 * Table object whose click switches the game to the camera stream view. Because it re-declares
 * IPointerClickHandler, this OnPointerClick replaces the base click handling.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using Braravex.Engine.Core;

namespace Braravex.SN.Stations.Minigames
{
	public class MinigameTableBeeVisionObject : MinigameTableObject, IPointerClickHandler
	{

		public override void Init(Minigame minigame)
		{
			base.Init(minigame);
		}

		public void OnPointerClick(PointerEventData eventData)
		{
			GameController.Self.ViewController.SetCurrentView(GameController.Self.ViewController.cameraStreamView);		
		}

		private void Update()
		{
		}
	}
}
