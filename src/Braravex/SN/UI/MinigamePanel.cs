/*
 * Panel used while the player is inside a station. Init builds the questionnaire and replay
 * phonecall widgets and finds the top bar, which is under the UI root and not this panel. It also
 * subscribes to the minigame controller's detail view events and then hides itself. Show and Hide
 * do not call the base class; they only toggle the top bar. Show also refreshes the replay widget,
 * and Hide also closes the questionnaire. The back button is shown only while a detail view is
 * open, driven by the controller's events.
 */
using Braravex.Engine.Core;
using Braravex.Engine.UI;
using Braravex.Extensions;
using Braravex.QuestionnaireSystem.View;
using Braravex.SN.Stations;
using Braravex.SN.Stations.Minigames;
using System;
using UnityEngine;
using UnityEngine.UI;

namespace Braravex.SN.UI {
  
  public class MinigamePanel : View {

    private Button btnBack;
    private RectTransform minigamePanelTop;
    private QuestionnaireWidget questionnaireWidget;
    private ReplayPhonecallWidget replayPhonecallWidget;

    private StationController stationController;

    public MinigamePanel() : base() {

    }

    public override void Init(params System.Object[] args) {
      base.Init(args);

      RectTransform PnlQuestionnaireRectTransform = this.transform.FindComponent<RectTransform>("PnlQuestionnaire");
      this.questionnaireWidget = new QuestionnaireWidget(PnlQuestionnaireRectTransform);

      // The top bar sits under the UI root, so Show and Hide must toggle it explicitly.
      this.minigamePanelTop = this.viewController.uiRoot.FindComponent<RectTransform>("PnlMinigameTop");

      this.btnBack = this.minigamePanelTop.gameObject.FindComponent<Button>("BtnBack", false);
      this.btnBack.onClick.AddListener(this.OnBackPressed);

      this.stationController = GameController.Self.StationController;

      // Starts hidden; OnShowDetailView and OnHideDetailView toggle it when the controller raises
      // those events.
      this.btnBack.gameObject.SetActive(false);
      this.stationController.MinigameController.OnShowDetailView += this.OnShowDetailView;
      this.stationController.MinigameController.OnHideDetailView += this.OnHideDetailView;

      RectTransform pnlReplayPhonecallWidgetRT = this.transform.FindComponent<RectTransform>("PnlReplayPhonecallWidget");
      replayPhonecallWidget = new ReplayPhonecallWidget(pnlReplayPhonecallWidgetRT);
 
      // Called last, because Hide uses minigamePanelTop and questionnaireWidget, which are
      // assigned above.
      this.Hide();
    }

    public override void Show(params System.Object[] args) {
      this.minigamePanelTop.gameObject.SetActive(true);

      // Only needs an update when shown
      replayPhonecallWidget.UpdateState();
    }

    public override void Hide(params System.Object[] args) {
      this.minigamePanelTop.gameObject.SetActive(false);
      questionnaireWidget.Hide();
    }

    private void OnBackPressed() {
      // The button is not hidden here; that happens in OnHideDetailView when the controller raises
      // that event.
      this.stationController.MinigameController.HideDetailView();
    }


    private void OnShowDetailView(Minigame minigame) {
      this.btnBack.gameObject.SetActive(true);
    }

    private void OnHideDetailView(Minigame minigame) {
      this.btnBack.gameObject.SetActive(false);
    }
  }
}
