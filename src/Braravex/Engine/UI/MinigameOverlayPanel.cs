/*
 * A view that, when initialised, finds its close button by child name, wires it to an empty
 * handler and then hides itself, so it starts hidden until Show is called; Show and Hide only pass
 * through to the base view.
 */
using Braravex.Extensions;
using UnityEngine;
using UnityEngine.UI;

namespace Braravex.Engine.UI
{
    public class MinigameOverlayPanel : View
    {
        private Button btnCloseDetailView;

        public override void Init(params object[] args)
        {
            base.Init(args);

            btnCloseDetailView = transform.FindComponent<Button>("BtnCloseDetailView");
            btnCloseDetailView.onClick.AddListener(OnCloseDetailViewPressed);

            Hide();
        }

        public override void Show(params object[] args)
        {
            base.Show(args);
        }

        public override void Hide(params object[] args)
        {
            base.Hide(args);
        }

        private void OnCloseDetailViewPressed()
        {
        }
    }
}
