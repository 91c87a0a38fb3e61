/*
 * Wraps one minigame prefab, loaded through ResourceManager, that switches between a top view of
 * table objects and a detail view of the object picked. Start builds and wires the prefab on first
 * use, gives every table and detail object a back reference and sets the layers. Table objects
 * then call HandleOnTableObjectSelected, which opens the matching detail object and notifies the
 * controller and subscribers. HideDetailView closes the detail view again, and Destroy frees the
 * instance and the prefab.
 */
using System;
using Braravex.SN.ProgressTracking;
using Braravex.Unity.Engine;
using Braravex.SN;
using Braravex.Extensions;
using UnityEngine;

namespace Braravex.SN.Stations.Minigames
{
    public class Minigame
    {
        private const string PREFAB_BASE_PATH = "Prefabs/Minigames/";

        public event Action<Minigame, MinigameTableObject> OnTableObjectSelected;

        public event Action<ScoreEntryType, object> OnScoreUpdated;

        /// <summary>
        /// Built once in the constructor; for example, Minigame_4_Rhein gives
        /// Prefabs/Minigames/Minigame_4_Rhein, which is used both to load and to unload the prefab.
        /// </summary>
        private readonly string prefabPath = null;

        private GameObject root;

        private GameObject topViewRoot;
        private GameObject detailViewRoot;
        private GameObject background;

        private GameObject interactionBlocker;

        private MinigameDetailObject selectedDetailObject;

        private MinigameController controller;

        private MinigameTableObject[] tableObjects;
        private MinigameDetailObject[] detailObjects;

        public GameObject Root
        {
            get
            {
                return root;
            }
        }

        public GameObject TopViewRoot
        {
            get
            {
                return topViewRoot;
            }
        }

        public GameObject DetailViewRoot
        {
            get
            {
                return detailViewRoot;
            }
        }

        /// <summary>
        /// Reads the active flag of the detail view root, so it only works after Start has built
        /// the prefab.
        /// </summary>
        public bool IsInDetailView
        {
            get
            {
                return detailViewRoot.activeSelf;
            }
        }

        public Minigame(string prefabName)
        {
            this.prefabPath = PREFAB_BASE_PATH + prefabName;
        }

        public virtual void Start(MinigameController controller)
        {
            this.controller = controller;

            // Builds only when root is missing. After Destroy, Unity's overloaded null check
            // reports the destroyed root as null, so the prefab is loaded and wired again. After
            // Hide and then Start, the existing instance is reused.
            if (this.root == null)
            {
                GameObject prefab = ResourceManager.Self.Get<GameObject>(prefabPath);
                this.root = GameObject.Instantiate(prefab);
                // The children TopView, DetailView, Background and InteractionBlocker are expected
                // to exist in the prefab.
                this.root.transform.SetParent(this.controller.MinigameContainer);
                this.topViewRoot = root.FindComponent<Transform>("TopView").gameObject;
                this.detailViewRoot = root.FindComponent<Transform>("DetailView").gameObject;
                this.background = root.FindComponent<Transform>("Background").gameObject;
                MBEventListener listener = background.AddComponent<MBEventListener>();
                listener.SetOnTap(this.OnBackgroundSelected);
                this.interactionBlocker = root.FindComponent<Transform>("InteractionBlocker").gameObject;
                this.interactionBlocker.gameObject.SetActive(false);
                this.tableObjects = this.topViewRoot.GetComponentsInChildren<MinigameTableObject>(true);
                foreach (MinigameTableObject tableObject in this.tableObjects)
                {
                    tableObject.Init(this);
                }
                this.detailObjects = this.detailViewRoot.GetComponentsInChildren<MinigameDetailObject>(true);
                foreach (MinigameDetailObject detailObject in this.detailObjects)
                {
                    detailObject.Init(this);
                }
                var topViewTransforms = this.topViewRoot.GetComponentsInChildren<Transform>(true);
                var detailViewTransforms = this.detailViewRoot.GetComponentsInChildren<Transform>(true);
                var backgroundTransform = this.root.FindComponent<Transform>("Background");
                // Everything under TopView goes to the World layer and everything under DetailView
                // goes to DetailObjects, with Background on DetailObjectsBackground, so the two
                // views are kept apart by layer.
                foreach (Transform trans in topViewTransforms)
                {
                    int worldLayer = LayerMask.NameToLayer("World");
                    trans.gameObject.layer = worldLayer;
                }
                foreach (Transform trans in detailViewTransforms)
                {
                    int detailObjectsLayer = LayerMask.NameToLayer("DetailObjects");
                    trans.gameObject.layer = detailObjectsLayer;
                }
                int detailObjectsBackgroundLayer = LayerMask.NameToLayer("DetailObjectsBackground");
                backgroundTransform.gameObject.layer = detailObjectsBackgroundLayer;

                // The detail view and its background start hidden, so the minigame opens in the
                // top view.
                this.detailViewRoot.SetActive(false);
                this.background.SetActive(false);
            }
            this.Show();
        }

        public virtual void Update()
        {
        }
       
        /// <summary>
        /// Frees the scene instance and the loaded prefab; the fields keep their references, so a
        /// later Start rebuilds through the null check.
        /// </summary>
        public virtual void Destroy()
        {
            GameObject.Destroy(this.root);
            ResourceManager.Self.UnloadAsset(prefabPath);
        }

        public void Show()
        {
            this.root.SetActive(true);
        }

        public void Hide()
        {
            this.root.SetActive(false);
        }

        /// <summary>
        /// With no subscriber attached, the score is dropped.
        /// </summary>
        public void RegisterScore(ScoreEntryType scoreEntryType, object score)
        {
            if (OnScoreUpdated != null)
            {
                OnScoreUpdated(scoreEntryType, score);
            }
        }

        /// <summary>
        /// Expects the table object to have a detail object; the view is opened before the
        /// controller and subscribers are told.
        /// </summary>
        public void HandleOnTableObjectSelected(MinigameTableObject tableObject)
        {
            this.detailViewRoot.SetActive(true);
            this.background.SetActive(true);
            this.selectedDetailObject = tableObject.DetailViewObject;
            this.selectedDetailObject.Show();
            this.controller.ShowDetailView();

            if (OnTableObjectSelected != null)
            {
                OnTableObjectSelected(this, tableObject);
            }
        }

        /// <summary>
        /// Expects a detail object to have been selected, because that object is hidden here and
        /// then cleared.
        /// </summary>
        public void HideDetailView()
        {
            this.detailViewRoot.SetActive(false);
            this.background.SetActive(false);
            this.selectedDetailObject.Hide();
            this.selectedDetailObject = null;
        }

        /// <summary>
        /// Toggles only the colliders on table objects; table objects without a collider are
        /// skipped, and detail objects are not touched.
        /// </summary>
        public void SetInteractionEnabled(bool isEnabled)
        {
            foreach (MinigameTableObject tableObject in this.tableObjects)
            {
                Collider coll = tableObject.gameObject.GetComponent<Collider>();
                if (coll != null)
                {
                    coll.enabled = isEnabled;
                }
            }
        }

        private void OnBackgroundSelected(UnityEngine.EventSystems.PointerEventData eventData)
        {
        }
    }
}
