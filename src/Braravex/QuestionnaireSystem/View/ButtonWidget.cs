using Braravex.Extensions;
using System;
using UnityEngine;
using UnityEngine.UI;

namespace Braravex.QuestionnaireSystem.View {
    /// <summary>
    /// <see cref="UIWidget" /> class for buttons.
    /// </summary>
    public class ButtonWidget : UIWidget {
        private readonly Button btn;

        public ButtonWidget(RectTransform root) : base(root) {
            // Find needed components
            this.btn = Root.FindComponent<Button>();

            // Attach listeners
            this.btn.onClick.AddListener(HandleOnPress);
        }

        #region Events

        /// <summary>
        /// Occurs when the button is pressed.
        /// </summary>
        public event Action<ButtonWidget> OnPress;

        #endregion Events

        #region EventHandlers

        private void HandleOnPress() {
            if (OnPress != null) {
                OnPress(this);
            }
        }

        #endregion EventHandlers
    }
}
