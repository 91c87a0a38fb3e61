/*
 * Base for UI elements that wrap one RectTransform root. The path and prefab constructors chain
 * down: a resource path loads a prefab, the prefab is instantiated, and the instance's
 * RectTransform becomes the root. Show and Hide toggle the root's active state, Reset does nothing
 * by default, and Destroy destroys the root's GameObject.
 */
using UnityEngine;

namespace Braravex {
    public class UIWidget {

        private readonly RectTransform root;

        //==============================
        // Constructors
        //==============================

        public UIWidget(string rootPrefabPath) : this(Braravex.Unity.Engine.ResourceManager.Self.Get<GameObject>(rootPrefabPath)) { }
        public UIWidget(GameObject rootPrefab) : this(GameObject.Instantiate<GameObject>(rootPrefab).GetComponent<RectTransform>()) { }
        public UIWidget(RectTransform rootInstance) {
            this.root = rootInstance;
        }

        protected RectTransform Root {

            get {
                return this.root;
            }
        }

        public void SetParent(RectTransform parent, bool worldPositionStays = true) {

            Root.SetParent(parent, worldPositionStays);
        }

        public virtual void Show() {
            Root.gameObject.SetActive(true);
        }

        public virtual void Hide() {
            Root.gameObject.SetActive(false);
        }

        public virtual void Reset() {
        }

        public virtual void Destroy() {

            GameObject.Destroy(this.Root.gameObject);
        }
    }
}
