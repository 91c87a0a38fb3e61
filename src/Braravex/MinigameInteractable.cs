/*
 * Gives a minigame element a collider and a blocking flag that its sibling elements can check.
 * OnAwake must run before IsBlocked is read: it finds or adds a collider and gathers every
 * MinigameInteractable under this object, and IsBlocked scans that set for a blocking element.
 */
using UnityEngine;

namespace Braravex
{
    public class MinigameInteractable : MonoBehaviour
    {
        protected Collider coll;
        private MinigameInteractable[] interactables;
        private bool isBlocking;

        protected bool IsBlocked
        {
            get
            {
                // The array from OnAwake includes this component itself, so it is skipped; if no
                // other element is blocking, the result is false.
                foreach (MinigameInteractable interactable in interactables)
                {
                    if (interactable != this && interactable.IsBlocking)
                    {
                        return true;
                    }
                }
                return false;
            }
        }

        protected bool IsBlocking
        {
            get { return this.isBlocking; }
            set { this.isBlocking = value; }
        }

        public virtual void OnShow() { }
        public virtual void OnHide() { }

        
        protected void OnAwake()
        {
            coll = gameObject.GetComponent<Collider>();
            if (coll == null)
            {
                coll = gameObject.AddComponent<BoxCollider>();
            }
            interactables = GetComponentsInChildren<MinigameInteractable>(true);
        }
    }
}
