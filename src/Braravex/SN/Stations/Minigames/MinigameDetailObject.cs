/*
 * Base for a detail-view object of a minigame: Init stores the owning Minigame, collects the
 * MinigameInteractable components beneath it and hides the object. Show and Hide toggle the object
 * and pass OnShow or OnHide to each collected interactable. Hide then calls Reset, which
 * subclasses can override to clear their state.
 */
using UnityEngine;

namespace Braravex.SN.Stations.Minigames
{
    public class MinigameDetailObject : MonoBehaviour
    {
        private Minigame minigame;

        private MinigameInteractable[] interactables;

        protected Minigame Minigame
        {
            get
            {
                return this.minigame;
            }
        }

        public virtual void Init(Minigame minigame)
        {
            this.minigame = minigame;
            this.interactables = this.transform.GetComponentsInChildren<MinigameInteractable>(true);
            this.Hide();
        }

        public virtual void Show()
        {
            this.gameObject.SetActive(true);
            foreach (MinigameInteractable interactable in this.interactables)
            {
                interactable.OnShow();
            }
        }

        public virtual void Hide()
        {
            this.gameObject.SetActive(false);
            foreach (MinigameInteractable interactable in this.interactables)
            {
                interactable.OnHide();
            }
            this.Reset();
        }

        protected virtual void Reset()
        {
        }
    }
}
