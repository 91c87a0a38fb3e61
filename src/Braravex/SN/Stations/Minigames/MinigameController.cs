/*
 * Keeps at most one current Minigame, owns the scene container its prefab is parented to, and
 * relays its events outward. ShowMinigame swaps minigames by unsubscribing from and destroying the
 * old one before it subscribes to and starts the new one. The minigame calls back into
 * ShowDetailView, while HideDetailView, HideMinigame and SetInteractionEnabled act on the current
 * one.
 */
using System;
using Braravex.Unity.Engine;
using UnityEngine;
using Text = UnityEngine.UI.Text;
using UIButton = UnityEngine.UI.Button;
using Image = UnityEngine.UI.Image;
using Random = System.Random;
using Braravex.Engine.Core;
using Braravex.Extensions;
using Braravex.SN.ProgressTracking;

namespace Braravex.SN.Stations.Minigames
{
    public class MinigameController
    {
        public event Action<Minigame> OnShowDetailView;

        public event Action<Minigame> OnHideDetailView;

        public event Action<Minigame, MinigameTableObject> OnTableObjectSelected;

        public event Action<ScoreEntryType, object> OnScoreUpdated;

        private Minigame currentMinigame;

        private readonly StationController controller;

        private readonly ReplayPhonecallController replayPhonecallController;

        private Transform minigameContainer;

        public Transform MinigameContainer
        {
            get
            {
                return this.minigameContainer;
            }
        }

        public ReplayPhonecallController ReplayPhonecallController
        {
            get
            {
                return this.replayPhonecallController;
            }
        }

        /// <summary>
        /// Creates a new empty MinigameContainer object in the scene and deactivates an object
        /// named MinigameEdit if the scene has one.
        /// </summary>
        public MinigameController(StationController controller)
        {
            this.controller = controller;
            this.replayPhonecallController = new ReplayPhonecallController(this.controller);
            Debug.Log("Initialized MinigameController");
            this.minigameContainer = new GameObject("MinigameContainer").transform;
            var tabletEditmenu = GameObject.Find("MinigameEdit");
            if (tabletEditmenu != null)
            {
                tabletEditmenu.SetActive(false);
            }
        }

        /// <summary>
        /// Requires a current minigame with an open detail view; listeners are told only after the
        /// view is closed.
        /// </summary>
        public void HideDetailView()
        {
            this.currentMinigame.HideDetailView();

            if (OnHideDetailView != null)
            {
                OnHideDetailView(this.currentMinigame);
            }
        }

        public void ShowMinigame(Minigame minigame)
        {
            // Passing the current minigame again only reactivates it, without restarting or
            // resubscribing; a different one, including the first, is started fresh.
            if (this.currentMinigame == minigame)
            {
                currentMinigame.Show();
            }
            else 
            {
                // Handlers are removed before Destroy so the dropped minigame can no longer raise
                // events through this controller.
                if (this.currentMinigame != null)
                {
                    this.currentMinigame.OnTableObjectSelected -= this.HandleOnTableObjectSelected;
                    this.currentMinigame.OnScoreUpdated -= this.HandleOnScoreUpdated;
                    this.currentMinigame.Destroy();
                }
                this.currentMinigame = minigame;
                this.currentMinigame.OnTableObjectSelected += this.HandleOnTableObjectSelected;
                this.currentMinigame.OnScoreUpdated += this.HandleOnScoreUpdated;
                this.currentMinigame.Start(this);            
            }
        }

        /// <summary>
        /// Relays score updates from the current minigame to this controller's subscribers.
        /// </summary>
        private void HandleOnScoreUpdated(ScoreEntryType scoreEntryType, object score)
        {
            if (OnScoreUpdated != null)
            {
                OnScoreUpdated(scoreEntryType, score);
            }
        }
        
        private void HandleOnTableObjectSelected(Minigame minigame, MinigameTableObject tableObject)
        {
            if (OnTableObjectSelected != null)
            {
                OnTableObjectSelected(minigame, tableObject);
            }
        }

        /// <summary>
        /// Does nothing before a minigame has been shown; otherwise it only deactivates the
        /// minigame and keeps it loaded.
        /// </summary>
        public void HideMinigame()
        {
            if (this.currentMinigame == null)
            {
                return;
            }
            this.currentMinigame.Hide();
        }

        public void ShowDetailView()
        {
            if (OnShowDetailView != null)
            {
                OnShowDetailView(this.currentMinigame);
            }
        }

        /// <summary>
        /// Requires a current minigame; unlike HideMinigame, it has no null check.
        /// </summary>
        public void SetInteractionEnabled(bool isEnabled)
        {
            this.currentMinigame.SetInteractionEnabled(isEnabled);
        }
    }

}
