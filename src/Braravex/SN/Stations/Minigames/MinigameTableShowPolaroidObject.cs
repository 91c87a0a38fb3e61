/*
 * Table object whose detail view is a polaroid-style canvas built at Init. The prefab is
 * instantiated under the minigame's detail view root and filled with a translated caption and this
 * object's sprite. It is then given a MinigameDetailObject, which the base click handling passes
 * to the minigame.
 */
using UnityEngine;
using UnityEngine.UI;
using Braravex.Extensions;

namespace Braravex.SN.Stations.Minigames
{
	public class MinigameTableShowPolaroidObject : MinigameTableObject
	{
		const string CANVAS_TEXT_PREFAB_PATH = "Prefabs/UI/MinigameWidgets/PolaroidCanvasDetailObject";

		[SerializeField]
		private string localizationKey;

		[SerializeField]
		private Sprite sprite;

		private GameObject canvasObject;
		private Text txtContent;
		private Image imgImage;

		public override void Init(Minigame minigame)
		{
			base.Init(minigame);

			var canvasPrefab = Braravex.Unity.Engine.ResourceManager.Self.Get<GameObject>(CANVAS_TEXT_PREFAB_PATH);
			var root = minigame.DetailViewRoot;

			canvasObject = GameObject.Instantiate(canvasPrefab);
			canvasObject.transform.SetParent(root.transform);
			canvasObject.transform.position = Vector3.zero;

			var canvas = canvasObject.FindComponent<Canvas>();
			canvas.worldCamera = Camera.main;

			txtContent = canvasObject.FindComponent<Text>("TxtContent");

			// An empty key leaves the caption blank instead of looking up a translation.
			if (!string.IsNullOrEmpty(localizationKey))
			{
				var localizationKeyObj = new Braravex.Unity.Engine.Localization.LocalizationKey(localizationKey);

				txtContent.text = localizationKeyObj.GetTranslation();
			}
			else
			{
				txtContent.text = string.Empty;
			}

			imgImage = canvasObject.FindComponent<Image>("PnlContent");
			imgImage.sprite = sprite;

			// Assigning this field is what makes the inherited HandleOnActivate forward clicks,
			// since it returns early while the field is null.
			detailViewObject = canvasObject.AddComponent<MinigameDetailObject>();
		}
	}
}
