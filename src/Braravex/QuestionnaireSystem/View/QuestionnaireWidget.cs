/*
 * Top-level questionnaire view that listens to the station's questionnaire controller and rebuilds
 * itself from the controller's events. Setting a questionnaire recreates one tab per question, or
 * a placeholder tab when there are none. Setting a question replaces the content widget, and a
 * question state change updates the matching tab's check mark. A wrong answer blocks input for a
 * fixed time, then clears that answer in both the view and the controller. Tab clicks go back
 * through the controller, and the imprint button opens a scrollable post-it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Braravex.Extensions;
using Braravex.QuestionnaireSystem.Control;
using Braravex.QuestionnaireSystem.Model;
using Braravex.Engine.Core;
using Braravex.Unity.Engine;
using Braravex.Unity.Engine.Localization;

namespace Braravex.QuestionnaireSystem.View {
    public class QuestionnaireWidget : UIWidget {

        private const string NAME_PNL_TAB_ROOT = "PnlTabs";
        private const string NAME_PNL_CONTENT_ROOT = "PnlContent";
        private const string NAME_IMG_INTERACTION_BLOCKER = "ImgInteractionBlocker";

        private const string PREFAB_PATH_PNL_TAB = "Prefabs/UI/Questionnaire/PnlTab";

        /// <summary>
        /// Seconds the interaction blocker stays up after a wrong answer before that answer is
        /// cleared.
        /// </summary>
        private const float ANIMATE_WRONG_ANSWER_DURATION = 1.5f;

        private readonly RectTransform pnlTabRoot;
        private readonly RectTransform pnlContentRoot;
        private readonly Image imgInteractionBlocker;

        private readonly GameObject prefabPnlTab;

        private QuestionnaireTabWidget dummyTabWidget;
        private ScrollContentPostitWidget scrollContentPostitWidget;

        /// <summary>
        /// One tab per question of the current questionnaire; the map stays empty while only the
        /// placeholder tab exists.
        /// </summary>
        private readonly Dictionary<Question, QuestionnaireTabWidget> questionTabMap;
        /// <summary>
        /// The content widget for the current question, or null before the first question is set
        /// and after ClearContent.
        /// </summary>
        private QuestionContentWidget content;

        public QuestionnaireWidget(RectTransform root) : base(root) {

            this.pnlTabRoot = this.Root.FindComponent<RectTransform>(NAME_PNL_TAB_ROOT);
            this.pnlContentRoot = this.Root.FindComponent<RectTransform>(NAME_PNL_CONTENT_ROOT);
            this.imgInteractionBlocker = this.Root.FindComponent<Image>(NAME_IMG_INTERACTION_BLOCKER);

            this.questionTabMap = new Dictionary<Question, QuestionnaireTabWidget>();

            this.prefabPnlTab = ResourceManager.Self.Get<GameObject>(PREFAB_PATH_PNL_TAB);

            // Initialize the scroll content postit
            var pnlScrollContentView = this.Root.FindComponent<RectTransform>("PnlScrollContentPostit");
            this.scrollContentPostitWidget = new ScrollContentPostitWidget(pnlScrollContentView);
            // The post-it starts hidden and appears only when the imprint button is pressed.
            this.scrollContentPostitWidget.Hide();

            // The controller comes from the game's station controller, and its four events drive
            // all further updates of this view.
            QuestionnaireController controller = GameController.Self.StationController.QuestionnaireController;
            controller.OnQuestionnaireSet += HandleOnQuestionnaireSet;
            controller.OnQuestionSet += HandleOnQuestionSet;
            controller.OnWrongAnswerSelected += HandleOnWrongAnswerSelected;
            controller.OnQuestionStateChanged += HandleOnQuestionStateChanged;

            // Input starts unblocked; the blocker image is enabled only during wrong-answer
            // feedback.
            SetInputLock(false);
            Show();
        }

        /// <summary>
        /// Hiding closes only the post-it; the root panel stays active.
        /// </summary>
        public override void Hide() {
            this.scrollContentPostitWidget.Hide();
        }

        public override void Reset() {
            
            // After the base reset, both the tabs and the content are removed, including the
            // placeholder tab.
            base.Reset();

            ClearTabs();
            ClearContent();
        }

        //==============================
        // Event Handlers
        //==============================

        private void HandleOnWrongAnswerSelected(QuestionnaireController controller, Answer answer) {

            // The coroutine runs on SlaveMB because a widget is a plain class and cannot start
            // coroutines itself.
            SlaveMB.Self.StartCoroutine(AnimateWrongAnswerFeedbackCo(controller, answer));
        }

        private void HandleOnQuestionSet(QuestionnaireController controller, Question question) {

            this.ClearContent();

            // The content panel is moved back to its origin, so any offset left from the previous
            // question does not carry over.
            this.pnlContentRoot.localPosition = Vector3.zero;

            // The content root is reused for each question, because QuestionContentWidget.Destroy
            // removes only its own children.
            this.content = new QuestionContentWidget(this.pnlContentRoot, controller, question);

            this.content.OnShowImprintPressed += HandleOnShowImprintPressed;
        }

        private void HandleOnShowImprintPressed(QuestionContentWidget widget) {

            this.scrollContentPostitWidget.SetContent(LocalizationKey.IMPRINT_BODY);
            this.scrollContentPostitWidget.Show();
        }

        private void HandleOnQuestionnaireSet(QuestionnaireController controller, Questionnaire questionnaire) {

            this.ClearTabs();

            List<Question> questions = controller.QuestionnaireDB.GetQuestions(questionnaire);

            // With no questions, a placeholder tab with a null question and index 0 is shown; it
            // is kept in dummyTabWidget, not in the map.
            if(questions.Count == 0) {
                // add a dummy tab with no interactions...
                GameObject tabInstance = GameObject.Instantiate<GameObject>(this.prefabPnlTab);
                tabInstance.transform.SetParent(this.pnlTabRoot, false);

                QuestionnaireTabWidget tabWidget;
                tabWidget = new QuestionnaireTabWidget(controller, tabInstance.GetComponent<RectTransform>(), null, 0);
                tabWidget.OnSelected += HandleOnTabSelected;
                this.dummyTabWidget = tabWidget;
            }
            else {
                
                for (int i = 0; i < questions.Count; i++) {
                    
                    Question question = questions[i];
                    // Indices are one-based for display, so the first question gets 1.
                    int humanReadableIndex = (i + 1);

                    GameObject tabInstance = GameObject.Instantiate<GameObject>(this.prefabPnlTab);
                    tabInstance.transform.SetParent(this.pnlTabRoot, false);

                    QuestionnaireTabWidget tabWidget;
                    tabWidget = new QuestionnaireTabWidget(controller, tabInstance.GetComponent<RectTransform>(), question, humanReadableIndex);
                    tabWidget.OnSelected += HandleOnTabSelected;

                    // Add throws ArgumentException if the database returns the same question
                    // twice.
                    questionTabMap.Add(question, tabWidget);
                }
            }
        }

        private void HandleOnQuestionStateChanged(QuestionnaireController controller, Question question, bool state) {

            // The question must have a tab in the current map; a question with no tab makes the
            // indexer throw KeyNotFoundException.
            QuestionnaireTabWidget tab = questionTabMap[question];
            tab.SetQuestionState(state);
        }

        private void HandleOnTabSelected(QuestionnaireTabWidget tabWidget) {

            QuestionnaireController controller = GameController.Self.StationController.QuestionnaireController;
            // The content is not built here; it is rebuilt only in HandleOnQuestionSet, when the
            // controller raises OnQuestionSet.
            controller.SelectQuestion(tabWidget.Question);
        }

        //==============================
        // Helpers
        //==============================

        private void ClearTabs() {

            // Each tab is unhooked from this view before its Destroy runs, and Destroy also
            // unhooks it from the controller and destroys its GameObject.
            if (this.dummyTabWidget != null) {
                
                this.dummyTabWidget.OnSelected -= HandleOnTabSelected;
                this.dummyTabWidget.Destroy();
                this.dummyTabWidget = null;
            }

            foreach (QuestionnaireTabWidget tab in questionTabMap.Values) {
                
                tab.OnSelected -= HandleOnTabSelected;
                tab.Destroy();
            }

            this.questionTabMap.Clear();
        }

        private void ClearContent() {

            if (this.content == null) {
                return;
            }

            this.content.Destroy();
            this.content = null;
        }

        private void SetInputLock(bool inputLock) {

            this.imgInteractionBlocker.enabled = inputLock;
        }

        //==============================
        // Animations
        //==============================

        private IEnumerator AnimateWrongAnswerFeedbackCo(QuestionnaireController controller, Answer answer) {

            // block user input
            SetInputLock(true);

            // WaitForSeconds uses scaled time, so the 1.5 second block lasts longer if the time
            // scale is lowered.
            yield return new WaitForSeconds(ANIMATE_WRONG_ANSWER_DURATION);

            // After the delay, the answer is cleared both in the content widget and in the
            // controller, and the controller call is flagged as a user selection.
            content.SetAnswerState(answer, false);
            controller.SetAnswerState(answer, false, selectedByUser: true);

            // unblock user input
            this.SetInputLock(false);
        }
    }
}
