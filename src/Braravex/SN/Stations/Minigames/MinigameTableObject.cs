/*
 * Base behaviour for clickable objects on a minigame table. Init must be called first: it caches
 * the sprite renderer used by SortingOrder, stores the minigame, and hides the object when its
 * language list excludes the current language. A click calls HandleOnActivate, which subclasses
 * override; by default it asks the minigame to show the detail view.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Braravex.SN.Stations.Minigames
{
	public class MinigameTableObject : MonoBehaviour, IPointerClickHandler
	{
		// protected reference, because overriden table objets can store this too
		protected Minigame minigame;

		[SerializeField]
		protected MinigameDetailObject detailViewObject;

		[SerializeField]
		private string[] activeLanguageCodes;

		private SpriteRenderer spriteRenderer;

		public int SortingOrder
		{
			get
			{
				return spriteRenderer.sortingOrder;
			}

			set
			{
				spriteRenderer.sortingOrder = value;
			}
		}

		public MinigameDetailObject DetailViewObject
		{
			get
			{
				return detailViewObject;
			}
		}

		public virtual void Init(Minigame minigame)
		{
			spriteRenderer = GetComponent<SpriteRenderer>();

			this.minigame = minigame;

			// A null or empty list shows the object in every language.
			if (activeLanguageCodes != null && activeLanguageCodes.Length > 0)
			{
				var activeLanguage = I2.Loc.LocalizationManager.CurrentLanguageCode;

				bool result = activeLanguageCodes.Any(x => x == activeLanguage);

				if (!result)
				{
					gameObject.SetActive(false);
				}
			}
		}

		public void OnPointerClick(PointerEventData eventData)
		{
			HandleOnActivate();
		}

		protected virtual void HandleOnActivate()
		{
			if (detailViewObject == null)
			{
				return;
			}

			minigame.HandleOnTableObjectSelected(this);
		}
	}
}
