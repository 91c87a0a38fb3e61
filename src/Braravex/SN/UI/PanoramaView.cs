/*
 * Panorama view that shows a skybox texture through its own camera. Init wires the back button,
 * chooses the intro phonecall, finds the world background and sets the camera prefab path.
 * PostInit then gets the camera the view controller created and enables gyro control on devices
 * and mouse rotation in the editor. OnCameraInitialized caches the camera's Skybox, which
 * SetTexture needs. Show hides the world background and starts the intro phonecall each time, and
 * Hide restores the background.
 */
using Braravex.Engine.Core;
using Braravex.Engine.UI;
using Braravex.Extensions;
using Braravex.SN.PhonecallSystem;
using Braravex.Unity.Engine.Localization;
using System;
using UnityEngine;
using UnityEngine.UI;
using Text = UnityEngine.UI.Text;

namespace Braravex.SN.UI {
  public class PanoramaView : PrimaryView {

    private const string RESOURCE_PATH_PANORAMA_CAMERA = "Prefabs/Cameras/PanoramaCamera";

    private GyroCamera gyroCamera;
    private UnityStandardAssets.Utility.SimpleMouseRotator simpleMouseRotatorCamera;

    private Button btnBack;
    private GameObject worldBackground;
    private Skybox skyBox;
    private Text txtLabel;

    private Phonecall phonecallStart;

    public PanoramaView() : base() {

    }

    public override void Init(params System.Object[] args) {
      base.Init(args);

      this.btnBack = this.gameObject.FindComponent<Button>("BtnBack", false);
      this.btnBack.onClick.AddListener(this.OnBackPressed);

      this.txtLabel = this.transform.FindComponent<Text>("TxtLabel");

      this.phonecallStart = PhonecallLibrary.PANO_VIEW_INTRO;

      this.worldBackground = GameObject.Find("WorldBackground");

      // Set in Init so the camera exists when PostInit looks it up through
      // viewController.GetCamera.
      this.SetCameraResourcePath(PanoramaView.RESOURCE_PATH_PANORAMA_CAMERA);
    }

    public override void PostInit(ViewController viewController, params object[] args) {
      base.PostInit(viewController, args);
      GameObject cameraGameObject = viewController.GetCamera(this).gameObject;
      this.gyroCamera = cameraGameObject.FindComponent<GyroCamera>("PanoramaCamera", false);
      this.simpleMouseRotatorCamera = cameraGameObject.FindComponent<UnityStandardAssets.Utility.SimpleMouseRotator>("PanoramaCamera", false);

      // Exactly one rotator is enabled: the gyro on a device, the mouse rotator in the editor.
      this.gyroCamera.enabled = !Application.isEditor;
      this.simpleMouseRotatorCamera.enabled = Application.isEditor;
    }

    public override void Show(params System.Object[] args) {
      base.Show(args);
      this.worldBackground.SetActive(false);

      // Runs on every Show, so the intro phonecall starts each time the view opens.
      GameController.Self.StartPhonecall(this.phonecallStart);
    }

    public override void Hide(params System.Object[] args) {
      base.Hide(args);
      this.worldBackground.SetActive(true);
    }

    public override void OnCameraInitialized(Camera camera) {
      base.OnCameraInitialized(camera);

      // SetTexture uses skyBox, so it must not be called before this has run.
      this.skyBox = camera.GetComponent<Skybox>();
    }

    public void SetTexture(Texture texture) {
      Texture oldTexture = this.skyBox.material.GetTexture("_Tex");
      // The old texture is read and compared before it is replaced, so the unload decision below
      // refers to the old texture.
      bool isSameTexture = texture == oldTexture;
      
      this.skyBox.material.SetTexture("_Tex", texture);


      // Unloading is skipped when the same texture is set again, since that would unload the
      // texture now in use, and when there was no previous texture.
      if (!isSameTexture && oldTexture != null) {
        Resources.UnloadAsset(oldTexture);
      }
    }

    private void OnBackPressed() {
      Debug.Log("Back pressed");
      this.viewController.SetCurrentView(this.viewController.mainView);
    }
  }
}
