/*
 * Shows the first webcam's live feed with its own camera and canvas prefabs, and starts the intro
 * phonecall on each Show. Init runs only when a camera exists; isEnabled then gates Show, Hide and
 * UpdateView. Show attaches the texture, resets the image to unflipped, starts capture and then
 * starts the phonecall, while Hide stops capture and detaches the texture. UpdateView calls
 * SetFlipped when the reported rotation moves into or out of the range from 90 to 270 degrees.
 * SetFlipped multiplies the stored scale by the flip sign times DeviceScaleModifier.
 */
using Braravex.Engine.Core;
using Braravex.Engine.UI;
using Braravex.Extensions;
using Braravex.SN.PhonecallSystem;
using Braravex.Unity.Engine.Localization;
using UnityEngine;
using UnityEngine.UI;
using Text = UnityEngine.UI.Text;

public class CameraStreamView : PrimaryView {

  private const int WEBCAM_RES_X = 1280;
  private const int WEBCAM_RES_Y = 720;

  private RawImage rimgCameraStream;
  private WebCamTexture webCamTexture;
  private Button btnReturn;
  private Text txtLabel;

  private Phonecall phonecallStart;

  private bool isEnabled;
  private bool isFlipped;
  private Vector3 originalScale;

  public CameraStreamView() {

  }

  /// <summary>
  /// Always 1.0, so the final factor in SetFlipped is just the flip sign.
  /// </summary>
  private float DeviceScaleModifier { 
    get {
      return 1.0f;
    }
  }

  public override void Init(params System.Object[] args) {
    base.Init(args);

    // Returning here also skips setting the camera and canvas prefab paths below.
    if (WebCamTexture.devices == null || WebCamTexture.devices.Length == 0) {
      // no camera found
      return;
    }
    this.isEnabled = true;

    this.phonecallStart = PhonecallLibrary.BEE_VISION_INTRO;

    this.rimgCameraStream = this.transform.FindComponent<RawImage>("RimgCameraStream");

    string nameCamera = WebCamTexture.devices[0].name;
    this.webCamTexture = new WebCamTexture(nameCamera, WEBCAM_RES_X, WEBCAM_RES_Y, 30);

    this.btnReturn = this.transform.FindComponent<Button> ("BtnReturn");
    this.btnReturn.onClick.AddListener(this.OnReturn);

    this.txtLabel = this.transform.FindComponent<Text>("TxtLabel");

    this.SetCameraResourcePath("Prefabs/Cameras/CameraStreamViewCamera");
    this.SetCanvasResourcePath("Prefabs/UI/Canvas/CameraStreamViewCanvas");
    // Stored once so SetFlipped always works from the unflipped scale.
    this.originalScale = this.rimgCameraStream.transform.localScale;
  }


  public override void Show(params System.Object[] args) {
    base.Show(args);
    if (!this.isEnabled) {
      return;
    }

    this.rimgCameraStream.texture = this.webCamTexture;

    // Each Show starts unflipped so that isFlipped matches the scale; UpdateView flips it again if
    // the rotation calls for it.
    this.SetFlipped(false);

    this.webCamTexture.Play();
    GameController.Self.StartPhonecall(this.phonecallStart);
  }

  public override void Hide(params System.Object[] args) {
    base.Hide(args);
    if (!this.isEnabled) {
      return;
    }
    this.webCamTexture.Stop();
    this.rimgCameraStream.texture = null;
  }

  public override void UpdateView() {
    base.UpdateView();
    if (!this.isEnabled) {
      return;
    }

    // Rotate Image
    if (this.webCamTexture.videoRotationAngle > 90 && this.webCamTexture.videoRotationAngle < 270) {
      // Only a change of state calls SetFlipped; angles of exactly 90 or 270 count as unflipped.
      if (!this.isFlipped) {
        this.SetFlipped(true);
      }
    } else if (this.isFlipped) {
      this.SetFlipped(false);
    }
  }


  private void SetFlipped(bool flipped) {
    float flipValue = flipped ? -1.0f : 1.0f;
    float finalValue = flipValue * this.DeviceScaleModifier;
    // With flipped true the factor is -1, so a stored scale of (1,1,1) becomes (-1,-1,1), which
    // turns the image 180 degrees in its plane.
    this.rimgCameraStream.transform.localScale = new Vector3(this.originalScale.x * finalValue, this.originalScale.y * finalValue, this.originalScale.z);
    this.isFlipped = flipped;
  }


  public void SetReturnView(View view) {

  }

  private void OnReturn() {
    this.viewController.SetCurrentView(this.viewController.mainView);
  }
}
