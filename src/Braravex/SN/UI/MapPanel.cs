/*
 * Map screen overlay. Init builds three slide panels for the bottom-left, bottom-right and
 * middle-right groups, and fills the middle-right one with legend entries that each have a
 * translated label and an icon. It also wires the center and score buttons, shows a badge on the
 * score button when the tree growth level changes, and finally calls Show. Show turns on the
 * interaction blocker and the world map and animates the map data panel in; when that finishes it
 * hides the station and slides the side panels in. Hide slides the panels out at once, turns off
 * the world map and animates the map data away. UpdateView must be called every frame to advance
 * these animations.
 */
using Braravex.Engine.Core;
using Braravex.Engine.UI;
using Braravex.Extensions;
using Braravex.Unity.Engine;
using Braravex.Unity.Engine.Animation;
using Braravex.Unity.Engine.Localization;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Braravex.SN.UI {
  
  public class MapPanel : View {

    /// <summary>
    /// A single duration is shared by the side panels, the map data animation and the blocker delay
    /// in Hide, so all three finish together.
    /// </summary>
    private const float SLIDE_PANEL_ANIMATION_DURATION = 0.5f;

    private const string SIDEBAR_WIDGET_PREFAB_PATH = "Prefabs/UI/Map/SidebarWidget";

    /// <summary>
   	/// Reference to the button that allows 
   	/// to center the map on the current position of the user.
   	/// </summary>
    private Button btnCenter;

    /// <summary>
    /// Raised after the map has been centered on the user.
    /// </summary>
    public event Action OnBtnCenterLocationPressed;

    /// <summary>
    /// Wraps the score button and shows a notification badge on it when growth changes.
    /// </summary>
    private NotificationButtonWidget showScoreViewWidget;
    public event Action OnBtnShowScoreViewPressed;

    private List<SlidePanelWidget> slidePanelWidgets;
    private RectTransform pnlMapData;
    private RectTransform pnlMinigameInteractionBlocker;
    private GameObject worldMapData;

    private RectTransformMovementAnimator rectTransformMovementAnimator;

    public MapPanel() : base() {

    }

    public override void Init(params System.Object[] args) {
      base.Init(args);

      this.btnCenter = this.gameObject.FindComponent<Button>("BtnCenter", false);
      this.btnCenter.onClick.AddListener(this.HandleOnBtnCenterPressed);

      RectTransform pnlBottomLeftElements = this.gameObject.FindComponent<RectTransform>("PnlBottomLeftElements", false);
      // SlidePanelWidget stores the panel's current anchoredPosition as its shown position, so
      // these widgets must be created while the panels are in place.
      SlidePanelWidget bottomLeftWidget = new SlidePanelWidget(pnlBottomLeftElements, SlidePanelWidget.Anchor.BOTTOM_LEFT, SLIDE_PANEL_ANIMATION_DURATION);

      RectTransform pnlBottomRightElements = this.gameObject.FindComponent<RectTransform>("PnlBottomRightElements", false);
      SlidePanelWidget bottomRightWidget = new SlidePanelWidget(pnlBottomRightElements, SlidePanelWidget.Anchor.BOTTOM_RIGHT, SLIDE_PANEL_ANIMATION_DURATION);

      RectTransform pnlMiddleRightElements = this.gameObject.FindComponent<RectTransform>("PnlMiddleRightElements", false);
      SlidePanelWidget middleRightWidget = new SlidePanelWidget(pnlMiddleRightElements, SlidePanelWidget.Anchor.MIDDLE_RIGHT, SLIDE_PANEL_ANIMATION_DURATION);
      this.slidePanelWidgets = new List<SlidePanelWidget>() { bottomLeftWidget, bottomRightWidget, middleRightWidget };

      string SPRITES_FOLDER_PATH = "Images/Sprites/Map/MapIcons";
      // The Index values below index into this array, so it must hold at least ten sprites for
      // index 9 to exist.
      Sprite[] icons = Resources.LoadAll<Sprite>(SPRITES_FOLDER_PATH);

      // Each entry pairs a sprite index with a localization key, and the array order sets the
      // order of the legend entries.
      var iconTypes = new [] {
        new { Index = 3, Key = LocalizationKey.MAP_TAB_LOCATION },
        new { Index = 5, Key = LocalizationKey.MAP_TAB_FERRY },
        new { Index = 7, Key = LocalizationKey.MAP_TAB_MUSEUM },
        new { Index = 9, Key = LocalizationKey.MAP_TAB_PARK },
        new { Index = 0, Key = LocalizationKey.MAP_TAB_TRAIN_STATION },
        new { Index = 6, Key = LocalizationKey.MAP_TAB_WC },
      };

      // The prefab is fetched once and instantiated once per legend entry.
      GameObject resWidget = ResourceManager.Self.Get<GameObject>(MapPanel.SIDEBAR_WIDGET_PREFAB_PATH);

      foreach (var iconType in iconTypes) {
        GameObject widgetInstance = GameObject.Instantiate(resWidget);
        RectTransform rootInstanceRT = widgetInstance.GetComponent<RectTransform>();
        // Passing false keeps the prefab's local layout values instead of keeping its world
        // position.
        rootInstanceRT.SetParent(pnlMiddleRightElements, false);

        string label = iconType.Key.GetTranslation();
        Text text = rootInstanceRT.FindComponent<Text>("TxtLabel");
        text.text = label;

        Sprite icon = icons[iconType.Index];
        Image image = rootInstanceRT.FindComponent<Image>("ImgIcon");
        image.sprite = icon;
      }

      RectTransform btnShowScoreView = this.transform.FindComponent<RectTransform>("BtnShowScoreView");
      this.showScoreViewWidget = new NotificationButtonWidget(btnShowScoreView);
      this.showScoreViewWidget.OnClick += this.HandleOnClickBtnShowScoreView;


      // Shows the score badge on every growth level change, whatever the new level.
      GameController.Self.ProgressTracker.OnTreeGrowthLevelChanged += this.HandleOnTreeGrowthLevelChanged;


      this.pnlMapData = this.transform.FindComponent<RectTransform>("PnlMapData");
      this.pnlMinigameInteractionBlocker = this.transform.FindComponent<RectTransform>("ImgMinigameInteractionBlocker");

      // GameObject.Find only returns active objects, so the map container must be active when Init
      // runs.
      this.worldMapData = GameObject.Find("OnlineMapContainer");

      this.rectTransformMovementAnimator = new RectTransformMovementAnimator();

      // Called last, because Show uses the blocker, the world map and the animator assigned above.
      this.Show();
    }

    private void HandleOnTreeGrowthLevelChanged(int growthLevel) {
      this.showScoreViewWidget.ShowNotificationIcon();
    }


    public override void Show(params System.Object[] args) {
      base.Show(args);
      this.pnlMinigameInteractionBlocker.gameObject.SetActive(true);
      this.worldMapData.SetActive(true);

      // Animates pnlMapData toward the vectors (0,0) and (1,1); HandleOnMapShowAnimComplete runs
      // when it ends.
      this.rectTransformMovementAnimator.Play(this.pnlMapData, Vector2.zero, Vector2.one, 0, SLIDE_PANEL_ANIMATION_DURATION, this.HandleOnMapShowAnimComplete);
    }

    public override void Hide(params System.Object[] args) {

      // Optimization: Directly hide all 
      this.ShowInterface(false);

      this.worldMapData.SetActive(false);


      // Start animating the complete map data out
      this.rectTransformMovementAnimator.Play(this.pnlMapData, new Vector2(-0.9f, 0.8f), new Vector2(0.1f, 1.8f), 0, SLIDE_PANEL_ANIMATION_DURATION, this.HandleOnMapHideAnimComplete);
      // The blocker is switched off only after the same duration, so it keeps blocking input while
      // the map slides away.
      SlaveMB.Self.ExecuteDelayed (() => {
        // Make sure no more blocking happens
        this.pnlMinigameInteractionBlocker.gameObject.SetActive(false);
      }, SLIDE_PANEL_ANIMATION_DURATION);
    }

    public override void UpdateView() {
      base.UpdateView();
      this.rectTransformMovementAnimator.Update();
    }

    private void HandleOnMapShowAnimComplete() {
      // Disable interface stuff for minigames
      GameController.Self.StationController.HideStation();
      this.ShowInterface(true);
    }

    private void HandleOnMapHideAnimComplete() {
    }

    private void HandleOnBtnCenterPressed() {
      Debug.Log("Center pressed");
      GameController.Self.MapController.CenterOnLocation();
      // Checked for null because an event with no subscribers is null.
      if (this.OnBtnCenterLocationPressed != null) {
        this.OnBtnCenterLocationPressed();
      }
    }

    private void HandleOnClickBtnShowScoreView(NotificationButtonWidget widget) {
      // Switches to the score view first, then notifies listeners.
      this.viewController.SetCurrentView(this.viewController.scoreView);
      if (this.OnBtnShowScoreViewPressed != null) {
        this.OnBtnShowScoreViewPressed();
      }
    }

    private void ShowInterface(bool enabled) {
      // Each widget's Show or Hide stops any slide already running and starts a new one from the
      // widget's current position.
      foreach(SlidePanelWidget slidePanelWidget in this.slidePanelWidgets) {
        if (enabled) {
          slidePanelWidget.Show();
        } else {
          slidePanelWidget.Hide();
        }
      }
    }
  }
}
