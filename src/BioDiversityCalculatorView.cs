/*
 * Shows the live feed of the first webcam in a RawImage while the view is visible, and returns to
 * the main view when the return button is pressed. Init sets everything up only when a camera
 * exists, and isEnabled then gates Show, Hide and UpdateView, so without a camera the view still
 * opens but has no stream. Show attaches the texture and starts capture, and Hide stops capture
 * and detaches it. Each UpdateView checks the reported rotation angle and mirrors the image on
 * both axes when the angle is between 90 and 270 degrees.
 */
using Braravex.Engine.Core;
using Braravex.Engine.UI;
using Braravex.Extensions;
using UnityEngine;
using UnityEngine.UI;

public class BioDiversityCalculatorView : PrimaryView {

  private const int WEBCAM_RES_X = 1280;
  private const int WEBCAM_RES_Y = 720;

  private RawImage rimgCameraStream;
  private WebCamTexture webCamTexture;
  private Button btnReturn;

  private bool isEnabled;
  private bool isFlipped;
  private Vector3 originalScale;

  public BioDiversityCalculatorView() {

  }


  public override void Init(params System.Object[] args) {
    base.Init(args);

    // Returning here leaves isEnabled false and every other field null, which is why the other
    // overrides check isEnabled before touching them.
    if (WebCamTexture.devices == null || WebCamTexture.devices.Length == 0) {
      // no camera found
      return;
    }
    this.isEnabled = true;

    this.rimgCameraStream = this.transform.FindComponent<RawImage>("RimgCameraStream");

    string nameCamera = WebCamTexture.devices[0].name;
    // Asks for 1280x720 at 30 fps; WebCamTexture treats these as requested values, not guaranteed
    // ones.
    this.webCamTexture = new WebCamTexture(nameCamera, WEBCAM_RES_X, WEBCAM_RES_Y, 30);

    this.btnReturn = this.transform.FindComponent<Button> ("BtnReturn");
    this.btnReturn.onClick.AddListener(this.OnReturn);

    // The unflipped scale is stored once, so each flip is computed from it and repeated flips
    // never compound.
    this.originalScale = this.rimgCameraStream.transform.localScale;
  }


  public override void Show(params System.Object[] args) {
    base.Show(args);
    if (!this.isEnabled) {
      return;
    }
    this.rimgCameraStream.texture = this.webCamTexture;
    this.webCamTexture.Play();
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
      // isFlipped ensures the scale is written only when the state changes, not every frame.
      if (!this.isFlipped) {
        float flipValue = -1.0f;
        // Negating both x and y is the same as turning the image 180 degrees in its plane; for
        // example a scale of (1,1,1) becomes (-1,-1,1).
        this.rimgCameraStream.transform.localScale = new Vector3(this.originalScale.x * flipValue, this.originalScale.y * flipValue, this.originalScale.z);
        this.isFlipped = true;
      }
    } else if (this.isFlipped) {
      // Reached when the angle is 90 or below, or 270 or above, while the image is still flipped;
      // this restores the stored scale.
      float flipValue = 1.0f;
      this.rimgCameraStream.transform.localScale = new Vector3(this.originalScale.x * flipValue, this.originalScale.y * flipValue, this.originalScale.z);
      this.isFlipped = false;
    }
  }


  public void SetReturnView(View view) {

  }

  private void OnReturn() {
    this.viewController.SetCurrentView(this.viewController.mainView);
  }
}
