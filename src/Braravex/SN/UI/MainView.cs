/*
 * Root game view that holds the map panel and the minigame panel and switches between them as
 * stations are entered and left. Init finds both panels, creates the abandon button and the sound
 * control widget in hidden form, and subscribes to the stoppable sound controller. OnEnterStation
 * swaps the map for the minigame panel and shows the abandon button, and OnCloseMinigame reverses
 * both. UpdateView forwards to both panels every frame, whichever is visible. The sound widget
 * appears when a stoppable sound starts and hides when that clip reports completion.
 */
using Braravex.Engine.Core;
using Braravex.Engine.UI;
using Braravex.Extensions;
using Braravex.QuestionnaireSystem.View;
using Braravex.SN.Stations;
using Braravex.SN.Stations.Minigames;
using Braravex.Unity.Engine.Audio;
using UnityEngine;
using UnityEngine.UI;


namespace Braravex.SN.UI {
  
  /// <summary>
  /// The main view of the game. Musst always be enabled. Shows the map and
  /// handles showing different types of view. 
  /// </summary>
  public class MainView : PrimaryView  {

    private MapPanel mapPanel;
    private MinigamePanel minigamePanel;

    /// <summary>
    /// The button through which we can exit a station. Only visible, when
    /// the user is inside a station.
    /// </summary>
    private Button btnAbandon;

    /// <summary>
    /// Wraps the PnlSoundControl panel; it is only visible while a stoppable clip plays.
    /// </summary>
    private SoundControlWidget soundControlWidget;
    

    public MainView() {

    }

    public override void Init(params object[] args) {
      base.Init(args);

      this.mapPanel = this.transform.FindComponent<MapPanel>("PnlMap");
      this.minigamePanel = this.transform.FindComponent<MinigamePanel>("PnlMinigame");

      this.btnAbandon = this.gameObject.FindComponent<Button>("BtnAbandon", false);
      this.btnAbandon.onClick.AddListener(this.OnAbandonPressed);
      // Hidden at start because the user begins on the map, outside any station.
      this.btnAbandon.gameObject.SetActive(false);

      this.soundControlWidget = new SoundControlWidget(this.transform.FindComponent<RectTransform>("PnlSoundControl"));
      this.soundControlWidget.Hide();

      GameController.Self.StoppableSoundController.OnStoppableSoundPlay += this.StoppableSoundController_OnStoppableSoundPlay;
    }


    public override void Show(params object[] args) {
      base.Show(args);
    }

    public override void Hide(params object[] args) {
      base.Hide(args);
    }


    public void OnEnterStation(Station station) {
      // Hiding the map slides its interface out and starts its exit animation before the minigame
      // panel appears.
      this.mapPanel.Hide();
      this.minigamePanel.Show();

      this.btnAbandon.gameObject.SetActive(true);
    }

    public void OnCloseMinigame() {
      this.minigamePanel.Hide();
      this.mapPanel.Show();

      this.btnAbandon.gameObject.SetActive(false);
    }


    public override void UpdateView() {
      base.UpdateView();
      // Both panels are updated even when hidden, because MapPanel drives its slide animation from
      // this call.
      this.minigamePanel.UpdateView();
      this.mapPanel.UpdateView();
    }

    private void OnAbandonPressed() {
      Debug.Log("Abandon pressed");
      GameController.Self.StationController.ExitStation();
      // Goes through the view controller's mainView to restore the map panel and hide the abandon
      // button.
      this.viewController.mainView.OnCloseMinigame();
    }

    private void StoppableSoundController_OnStoppableSoundPlay(SoundClip soundClip) {
      soundControlWidget.ShowAndSetSoundClip(soundClip);
      // Removing the handler before adding it keeps it attached once even if the same clip is
      // played again; removing a handler that is not attached does nothing.
      soundClip.OnClipCompleted -= SoundClip_OnClipCompleted;
      soundClip.OnClipCompleted += SoundClip_OnClipCompleted;
    }

    private void SoundClip_OnClipCompleted() {
      soundControlWidget.Hide();
    }
  }
}
