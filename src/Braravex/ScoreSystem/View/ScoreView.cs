/*
 * Shows a total score row and one row per progress entry, kept in step with the game's progress
 * tracker. Init must run before Show: it finds the back button and statistics panel, creates the
 * tree widget, the total row and an empty row list, and subscribes to the tracker's value changes.
 * Show and those changes both go through Refresh, which adds rows until there are as many as
 * entries and rewrites each one. Changes that arrive while the view is inactive are dropped until
 * the next Show. The back button notifies listeners, then returns the view controller to its main
 * view.
 */
using System;
using System.Collections.Generic;
using Braravex.Engine.Core;
using Braravex.Engine.UI;
using Braravex.Extensions;
using Braravex.SN.ProgressTracking;
using Braravex.Unity.Engine.Localization;
using Braravex.ViewSystem;
using UnityEngine;
using UnityEngine.UI;

namespace Braravex.ScoreSystem.View
{
    /// <summary>
    /// Shows the progress: the tree, the score and one row per entry of SNProgressTracker.Data.
    /// </summary>
    public class ScoreView : PrimaryView
    {
        public event Action OnBtnBackPressed;

        public override void Init (params object[] args)
        {
            base.Init(args);

            this.btnBack = this.gameObject.FindComponent<Button>(NAME_BTN_BACK, false);
            this.btnBack.onClick.AddListener(this.HandleOnBtnBackPressed);

            // With the default logErrorIfMissing, a missing panel is logged as an error.
            this.pnlStatistics = this.transform.FindComponent<RectTransform>(NAME_PNL_STATISTICS);

            this.scoreTreeWidget = new ScoreTreeWidget(this.RectTransform);

            this.scoreWidget = new ScoreEntryWidget();
            // Parented before any entry row, so it comes first among these children of the panel.
            this.scoreWidget.SetParent(this.pnlStatistics, false);

            this.entryWidgets = new List<ScoreEntryWidget>();

            GameController.Self.ProgressTracker.OnValuesChanged += this.HandleOnValuesChanged;
        }

        public override void Show (params object[] args)
        {
            base.Show(args);

            this.Refresh(GameController.Self.ProgressTracker);

            // Heights are updated after Refresh, so they follow the texts just written.
            this.scoreWidget.UpdateHeight();
            foreach (ScoreEntryWidget entryWidget in this.entryWidgets)
            {
                entryWidget.UpdateHeight();
            }
        }

        private void Refresh (SNProgressTracker progressTracker)
        {
            this.scoreWidget.Update(LocalizationKey.STAT_SCORE.GetTranslation(), progressTracker.Score);

            List<ScoreEntry> entries = progressTracker.Data;

            // Only the missing rows are created: with 2 widgets and 5 entries, i runs from 2 to 4
            // and adds 3. Rows are never removed.
            for (int i = this.entryWidgets.Count; i < entries.Count; ++i)
            {
                var entryWidget = new ScoreEntryWidget();
                entryWidget.SetParent(this.pnlStatistics, false);
                this.entryWidgets.Add(entryWidget);
            }

            for (int i = 0; i < entries.Count; ++i)
            {
                // Row i shows entry i's type name and formatted value.
                this.entryWidgets[i].Update(entries[i].Type.Name, entries[i].FormattedValue);
            }
        }

        private void HandleOnValuesChanged (SNProgressTracker progressTracker)
        {
            // Inactive views skip the update; Show calls Refresh itself, so the rows catch up when
            // the view opens.
            if (this.IsActive())
            {
                this.Refresh(progressTracker);
            }
        }

        private void HandleOnBtnBackPressed ()
        {
            Debug.Log("Back pressed");

            if (this.OnBtnBackPressed != null)
            {
                this.OnBtnBackPressed();
            }

            this.viewController.SetCurrentView(this.viewController.mainView);
        }

        private Button                                              btnBack;
        private RectTransform                                       pnlStatistics;
        private ScoreTreeWidget                                     scoreTreeWidget;
        private ScoreEntryWidget                                    scoreWidget;
        private List<ScoreEntryWidget>                              entryWidgets;

        private const string                                        NAME_BTN_BACK = "BtnBack";
        private const string                                        NAME_PNL_STATISTICS = "PnlStatistics";
    }
}
