/*
 * Shows the about screen, whose back button switches to the main view and then deactivates this
 * view's GameObject; Show and Hide only defer to the base class.
 */
using Braravex.Engine.UI;
using Braravex.Extensions;
using UnityEngine;
using UnityEngine.UI;

namespace Braravex.SN.UI {

  public class AboutView : PrimaryView {

    private Button btnBack;

    public AboutView() : base() {

    }

    public override void Init(params System.Object[] args) {
      base.Init(args);

      this.btnBack = this.gameObject.FindComponent<Button>("BtnBack", false);
      this.btnBack.onClick.AddListener(this.OnBackPressed);
    }


    public override void Show(params System.Object[] args) {
      base.Show(args);
    }

    public override void Hide(params System.Object[] args) {
      base.Hide(args);
    }

    private void OnBackPressed() {
      Debug.Log("Back pressed");
      this.viewController.SetCurrentView(this.viewController.mainView);
      // Deactivation happens after the view switch, so the main view is already current.
      this.gameObject.SetActive(false);
    }
  }
}
