/*
 * Drives one tab button in the questionnaire tab bar. A tab bound to a question shows that
 * question's header, prefixed with a check mark while the question state is true. It raises
 * OnSelected when clicked and recolours its background whenever the controller announces the
 * current question. A tab with no question is a placeholder with a fixed label; it neither listens
 * for clicks nor subscribes to the controller.
 */
using System;
using Braravex.Extensions;
using Braravex.QuestionnaireSystem.Control;
using Braravex.QuestionnaireSystem.Model;
using UnityEngine;
using UnityEngine.UI;
using Braravex.Unity.Engine;
using Braravex.Engine.Core;

namespace Braravex.QuestionnaireSystem.View {

    public class QuestionnaireTabWidget : UIWidget {

        private enum HeaderType : int {

            INDEX = 0,
            QUESTION_HEADER = 1,
        }

        //==============================
        // Constants
        //==============================

        private const HeaderType HEADER_TYPE = HeaderType.QUESTION_HEADER;

        private const string NAME_IMG_CHECKMARK = "ImgCheckmark";
        private const string NAME_TXT_LABEL = "TxtHeader";
        private const string NAME_BTN_TAB = "BtnTab";
        private const string NAME_IMG_BACKGROUND = "BtnTab";

        private const string COLOR_IDENTIFIER_ACTIVE = "QuestionnaireTabActive";
        private const string COLOR_IDENTIFIER_INACTIVE = "QuestionnaireTabInactive";

        //==============================
        // Fields
        //==============================

        private readonly Text txtLabel;
        private readonly Button btnTab;
        private readonly Image imgBackground;
        
        private readonly Question question;
        private readonly QuestionnaireController controller;

        //==============================
        // Events
        //==============================

        public event Action<QuestionnaireTabWidget> OnSelected;

        //==============================
        // Properties
        //==============================

        public Question Question {
            get {
                return this.question;
            }
        }

        //==============================
        // Constructors
        //==============================

        public QuestionnaireTabWidget(QuestionnaireController controller, RectTransform root, Question question, int humanReadableIndex) : base(root) {

            this.controller = controller;
            this.txtLabel = this.Root.FindComponent<Text>(NAME_TXT_LABEL);
            this.btnTab = this.Root.FindComponent<Button>(NAME_BTN_TAB);
            // The background image is looked up on the same object as the button.
            this.imgBackground = this.Root.FindComponent<Image>(NAME_BTN_TAB);
            this.question = question;

            // A null question marks the placeholder tab built when a questionnaire has no
            // questions; SetQuestionState returns early for it, so only the fixed label is set.
            if(question == null) {
                // this is a dummy tab

                this.SetQuestionState(false);
                this.txtLabel.text = "DUMMY";
            }
            else {
                
                bool questionState = controller.QuestionnaireDB.GetQuestionState(question);
                SetQuestionState(questionState);

                // Click and controller subscriptions are made only for tabs that have a question.
                this.btnTab.onClick.AddListener(HandleButtonClick);

                this.controller.OnQuestionSet += HandleOnQuestionSet;
            }
        }

        //==============================
        // Methods
        //==============================

        public override void Destroy() {
            
            // Unsubscribing before destruction stops the controller from calling into a destroyed
            // tab; for the placeholder, removing a handler that was never added does nothing.
            this.controller.OnQuestionSet -= HandleOnQuestionSet;
            base.Destroy();
        }

        public void SetQuestionState(bool state) {

            if(question == null) {
                return;
            }
            
            if(state == true) {
                // For a header such as "Q1", a true state shows "✓ Q1", and false restores the
                // bare header.
                this.txtLabel.text = UnicodeCharacters.CHECKMARK + " " + question.Header;
            }
            else {
                this.txtLabel.text = question.Header;
            }
        }

        //==============================
        // Event Handlers
        //==============================

        private void HandleButtonClick() {

            if (this.OnSelected != null) {

                this.OnSelected(this);
            }
        }

        private void HandleOnQuestionSet(QuestionnaireController controller, Question question) {

            // Every tab with a question receives every OnQuestionSet, so the tab matching the
            // announced question turns active and the rest turn inactive; until the first such
            // event, the background keeps the prefab's colour.
            bool isActiveQuestion = (question == this.Question);

            if(isActiveQuestion == true) {

                Color32 activeColor = GameController.Self.Palette.GetColor(COLOR_IDENTIFIER_ACTIVE);
                this.imgBackground.color = activeColor;
            }
            else {

                Color32 inactiveColor = GameController.Self.Palette.GetColor(COLOR_IDENTIFIER_INACTIVE);
                this.imgBackground.color = inactiveColor;
            }
        }
    }
}
