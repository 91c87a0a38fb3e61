/*
 * Shows a button that starts the phonecall for the current station. The constructor finds
 * BtnPhonecall under the widget root, hooks its click and shows the widget. UpdateState hides the
 * widget when ReplayPhonecallController offers no phonecall and shows it otherwise. A press hands
 * that controller's phonecall to GameController.StartPhonecall. The Show, Hide, Reset and Destroy
 * overrides only call the base.
 */
using Braravex.Engine.Core;
using Braravex.Extensions;
using Braravex.SN.PhonecallSystem;
using UnityEngine;
using UnityEngine.UI;

namespace Braravex.SN.UI
{
    public class BeevisionCallWidget : UIWidget
    {
        private Button btnPhonecall;

        public BeevisionCallWidget(RectTransform rootInstance) : base(rootInstance)
        {
            btnPhonecall = Root.FindComponent<Button>("BtnPhonecall");
            btnPhonecall.onClick.AddListener(OnBtnPhonecallPressed);
            btnPhonecall.gameObject.SetActive(true);

            Show();
        }

        public override void Show()
        {
            base.Show();
        }

        public override void Hide()
        {
            base.Hide();
        }

        public override void Reset()
        {
            base.Reset();
        }

        public override void Destroy()
        {
            base.Destroy();
        }

        public void UpdateState()
        {
            Phonecall phonecall = GameController.Self.StationController.MinigameController.ReplayPhonecallController.Phonecall;
            if (phonecall == null)
            {
                Hide();
            }
            else
            {
                Show();
            }
        }

        private void OnBtnPhonecallPressed()
        {
            Phonecall phonecall = GameController.Self.StationController.MinigameController.ReplayPhonecallController.Phonecall;
            // The phonecall is fetched again on each press because the station may have changed
            // since the last UpdateState; with none available the press throws.
            if (phonecall == null)
            {
                throw new System.Exception("ReplayPhonecallController didn't provide a Phonecall!");
            }

            GameController.Self.StartPhonecall(phonecall);
            Debug.Log("clicked");
        }
    }
}
