/*
 * Shows one answer of a question as a text label and a ToggleWidget, and reports the answer's
 * checked state through OnAnswerStateChanged. At construction it asks the QuestionnaireDB for the
 * answer's parent question, its saved state and the question type. The answer must therefore be
 * registered, and its question must have at least one correct answer. Clicking the label flips the
 * toggle, and each toggle state change recolours it and is passed on with whether the user caused
 * it.
 */
using Braravex.Extensions;
using Braravex.QuestionnaireSystem.Model;
using UnityEngine;
using UnityEngine.UI;

namespace Braravex.QuestionnaireSystem.View {
    /// <summary>
    /// <see cref="UIWidget" /> class for answering a question away.
    /// </summary>
    public class QuestionAnswerWidget : UIWidget {
        private const string NAME_TXT_LABEL = "TxtAnswer";
        private const string NAME_PNL_TOGGLE = "PnlToggle";

        private readonly Text txtLabel;
        private readonly Button btnLabel;
        private readonly ToggleWidget tglToggle;

        private readonly Answer answer;
        private readonly QuestionnaireDB questionnaireDB;

        private readonly Color32 colorCorrect;
        private readonly Color32 colorWrong;

        public QuestionAnswerWidget(RectTransform root, Answer answer, QuestionnaireDB questionnaireDB) : base(root) {
            this.answer = answer;
            this.questionnaireDB = questionnaireDB;


            // Toggle tints applied in HandleOnStateChanged: colorCorrect when a correct answer is
            // checked, colorWrong when a wrong one is checked.
            this.colorCorrect = new Color32(68, 137, 155, 255);
            this.colorWrong = new Color32(177, 31, 31, 255);


            // Check question type
            // Multi choice questions have a different way of dealing with
            // users giving answers.
            Question relatedQuestion = this.questionnaireDB.GetQuestion(answer);
            // The initial toggle state comes from saved progress and defaults to unchecked.
            bool answerState = this.questionnaireDB.GetAnswerState(answer);
            // GetQuestionType throws here if the question has no correct answer.
            bool isMultiChoiceQuestion = this.questionnaireDB.GetQuestionType(relatedQuestion) == QuestionType.MULTIPLE_CHOICE;

            // Find needed GUI components
            this.txtLabel = Root.FindComponent<Text>(NAME_TXT_LABEL);
            // The Button is searched for under the label's own transform, so clicking the answer
            // text also flips the toggle.
            this.btnLabel = this.txtLabel.transform.FindComponent<Button>();

            RectTransform pnlToggle = Root.FindComponent<RectTransform>(NAME_PNL_TOGGLE);
            // Setup toggle
            this.tglToggle = new ToggleWidget(pnlToggle, answerState, isMultiChoiceQuestion);
            this.tglToggle.OnStateChanged += HandleOnStateChanged;


            // Set label
            this.txtLabel.text = this.answer.Content;
            // Attach event listeners
            this.btnLabel.onClick.AddListener(HandleOnBtnLabelClicked);
        }

        #region Delegates

        public delegate void AnswerStateChangedHandler(Answer answer, bool state, bool triggeredByUser);

        #endregion Delegates

        #region Events

        public event AnswerStateChangedHandler OnAnswerStateChanged;

        #endregion Events

        #region Getters

        public Answer Answer {
            get { return this.answer; }
        }

        #endregion Getters

        public void SetState(bool state, bool animate) {
            this.tglToggle.SetState(state, animate, false); // manual state change - no event emit
        }

        public void SetInteractable(bool interactable) {
            this.tglToggle.SetInteractable(interactable);
        }

        #region EventHandlers

        private void HandleOnStateChanged(bool state, bool triggeredByUser) {
            // Only checking recolours the toggle; unchecking keeps the last colour. Since state is
            // true inside this branch, wasCorrectChoice is simply answer.IsCorrect.
            if (state) {
                bool wasCorrectChoice = this.answer.IsCorrect == state;
                if (wasCorrectChoice) {
                    this.tglToggle.SetColor(colorCorrect);
                } else {
                    this.tglToggle.SetColor(colorWrong);
                }
            }

            // Passes state and triggeredByUser straight through; this widget saves nothing itself,
            // so storing the state is left to a listener, for example through
            // QuestionnaireDB.SetAnswerState.
            if (OnAnswerStateChanged != null) {
                this.OnAnswerStateChanged(this.answer, state, triggeredByUser);
            }
        }
        private void HandleOnBtnLabelClicked() {
            this.tglToggle.Toggle();
        }

        #endregion EventHandlers
    }
}
