/*
 * Shows a closable, scrollable text note. Text can be set directly or from a localization key,
 * which is translated at the moment it is set. The close button hides the note, and every Show
 * scrolls back to the top.
 */
using Braravex.Extensions;
using Braravex.Unity.Engine;
using Braravex.Unity.Engine.Localization;
using UnityEngine;
using UnityEngine.UI;

namespace Braravex.QuestionnaireSystem.View
{
    public class ScrollContentPostitWidget : UIWidget 
    {
        private readonly Text txtContent;
        private readonly ScrollRect scrollRect;
        private readonly Button btnClose;

        public ScrollContentPostitWidget(RectTransform root) : base(root)
        {
            this.txtContent = this.Root.FindComponent<Text>("TxtContent");
            this.scrollRect = this.Root.FindComponent<ScrollRect>("Scroll View");
            this.btnClose = this.Root.FindComponent<Button>("BtnClose");

            this.btnClose.onClick.AddListener(this.Hide);
        }

        public override void Show()
        {
            base.Show();
            // A normalized vertical position of 1 is the top of the scroll view.
            this.scrollRect.verticalNormalizedPosition = 1.0f;
        }

        public void SetContent(string content)
        {
            this.txtContent.text = content;
        }

        public void SetContent(LocalizationKey content)
        {
            this.SetContent(content.GetTranslation());
        }
    }
}
