/*
 * Table object whose detail view is a scrolling text canvas created at Init under the minigame's
 * detail view root. The text comes from the localization key. The added MinigameDetailObject
 * becomes the detail view that the base click handling forwards.
 */
using UnityEngine;
using UnityEngine.UI;
using Braravex.Extensions;
using Braravex.Unity.Engine.Localization;
using Braravex.Unity.Engine;

namespace Braravex.SN.Stations.Minigames
{
	public class MinigameTableShowTextObject : MinigameTableObject
	{
		const string CANVAS_TEXT_PREFAB_PATH = "Prefabs/UI/MinigameWidgets/ScrollContentCanvasDetailObject";

		[SerializeField]
		private string localizationKey;

		private GameObject canvasObject;
		private Text txtContent;

		public override void Init(Minigame minigame)
		{
			base.Init(minigame);

			var canvasPrefab = ResourceManager.Self.Get<GameObject>(CANVAS_TEXT_PREFAB_PATH);
			var root = minigame.DetailViewRoot;

			canvasObject = GameObject.Instantiate(canvasPrefab);
			canvasObject.transform.SetParent(root.transform);
			canvasObject.transform.position = Vector3.zero;

			var canvas = canvasObject.FindComponent<Canvas>();
			canvas.worldCamera = Camera.main;

			txtContent = canvasObject.FindComponent<Text>("TxtContent");

			// Unlike the polaroid object, the key is translated without checking for an empty
			// value.
			var localizationKeyObj = new LocalizationKey(localizationKey);
			txtContent.text = localizationKeyObj.GetTranslation();

			detailViewObject = canvasObject.AddComponent<MinigameDetailObject>();
		}
	}
}
