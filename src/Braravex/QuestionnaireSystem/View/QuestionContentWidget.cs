  /*
   * Builds and runs the on-screen content for one questionnaire question: a question text panel,
   * one panel per answer from the database, one panel per trivia entry and a button that asks for
   * the imprint. Every spawned panel is parented to the root and kept in a list, so the panels can
   * be removed together. Answer widgets report their state changes here. The widget then enforces
   * single choice for user selections, forwards each change to the controller, asks the controller
   * to re-evaluate the question, and locks or unlocks the answers from the stored question state.
   */
  using Braravex.Engine.Core;
  namespace Braravex.QuestionnaireSystem.View {
      using Braravex.Extensions;
      using Braravex.QuestionnaireSystem.Control;
      using Braravex.QuestionnaireSystem.Model;
      using Braravex.Unity.Engine;
      using UnityEngine;
      using UnityEngine.UI;
      using System;
      using System.Collections.Generic;
      

      public class QuestionContentWidget : UIWidget {

          private enum QuestionValidationTriggerCondition : int {


              ON_ANSWER_SELECTED = 0
          }

          //==============================
          // Constants
          //==============================

          private const QuestionValidationTriggerCondition questionValidationTriggerCondition = QuestionValidationTriggerCondition.ON_ANSWER_SELECTED;
          
          private const string PREFAB_PATH_PNL_QUESTION = "Prefabs/UI/Questionnaire/Content/PnlQuestion";
          private const string PREFAB_PATH_PNL_ANSWER = "Prefabs/UI/Questionnaire/Content/PnlAnswer";
          private const string PREFAB_PATH_PNL_TRIVIA = "Prefabs/UI/Questionnaire/Content/PnlTrivia";
          private const string PREFAB_PATH_PNL_BUTTON_IMPRINT = "Prefabs/UI/Questionnaire/Content/PnlShowImprintButton";

          private const string NAME_TXT_QUESTION = "TxtQuestion";

          /// <summary>
          /// Opacity of the content group: full while answers can be changed, and dimmed to 0.3
          /// once the question state is true and the answers are locked.
          /// </summary>
          private const float CANVAS_GROUP_ALPHA_INTERACTABLE = 1.0f;
          private const float CANVAS_GROUP_ALPHA_NOT_INTERACTABLE = 0.3f;

          //==============================
          // Fields
          //==============================

          private readonly GameObject prefabPnlQuestion;
          private readonly GameObject prefabPnlAnswer;
          private readonly GameObject prefabPnlTrivia;
          private readonly GameObject prefabPnlButtonImprint;

          private readonly Question question;
          private readonly List<Answer> answers;
          /// <summary>
          /// Every GameObject this widget instantiates, in creation order; Destroy removes exactly
          /// these and leaves the root itself in place.
          /// </summary>
          private readonly List<GameObject> gameObjects;
          /// <summary>
          /// Maps each answer of the question to its widget, so SetAnswerState and single-choice
          /// deselection can reach a widget by its answer; two equal answers would make Add throw
          /// ArgumentException.
          /// </summary>
          private readonly Dictionary<Answer, QuestionAnswerWidget> answerWidgets;

          private readonly QuestionnaireController controller;

          private readonly CanvasGroup rootGroup;

          //==============================
          // Events
          //==============================

          public event Action<QuestionContentWidget, Answer, bool> OnAnswerStateChanged;
          /// <summary>
          /// Raised when the imprint button is pressed; the parent view uses it to show the imprint
          /// text.
          /// </summary>
          public event Action<QuestionContentWidget> OnShowImprintPressed;

          //==============================
          // Constructors
          //==============================

          public QuestionContentWidget(RectTransform root, QuestionnaireController controller, Question question) : base(root) {

              this.prefabPnlQuestion = ResourceManager.Self.Get<GameObject>(PREFAB_PATH_PNL_QUESTION);
              this.prefabPnlAnswer = ResourceManager.Self.Get<GameObject>(PREFAB_PATH_PNL_ANSWER);
              this.prefabPnlTrivia = ResourceManager.Self.Get<GameObject>(PREFAB_PATH_PNL_TRIVIA);
              this.prefabPnlButtonImprint = ResourceManager.Self.Get<GameObject>(PREFAB_PATH_PNL_BUTTON_IMPRINT);

              this.question = question;

              this.controller = controller;

              // Answer panels are created in the same order in which the database returns the
              // answers.
              this.answers = controller.QuestionnaireDB.GetAnswers(question);

              this.rootGroup = this.Root.FindComponent<CanvasGroup>("PnlContent");

              this.gameObjects = new List<GameObject>();
              this.answerWidgets = new Dictionary<Answer, QuestionAnswerWidget>();
              // Children are added to the root in this order: the question first, then the
              // answers, then the trivia, then the imprint button.
              GameObject questionInstance = GameObject.Instantiate<GameObject>(this.prefabPnlQuestion);
              // Passing false keeps the prefab's local layout values instead of preserving its
              // world position when it is parented under the root.
              questionInstance.transform.SetParent(this.Root, false);
              Text txtQuestion = questionInstance.FindComponent<Text>(NAME_TXT_QUESTION);
              txtQuestion.text = this.question.Content;
              this.gameObjects.Add(questionInstance);

              foreach (Answer answer in answers) {

                  Answer answerCopy = answer;
                  GameObject answerInstance = GameObject.Instantiate<GameObject>(this.prefabPnlAnswer);
                  RectTransform answerInstanceRoot = answerInstance.GetComponent<RectTransform>();
                  answerInstanceRoot.SetParent(this.Root, false);
                  QuestionAnswerWidget answerWidget = new QuestionAnswerWidget(answerInstanceRoot, answerCopy, controller.QuestionnaireDB);
                  this.gameObjects.Add(answerInstance);
                  this.answerWidgets.Add(answerCopy, answerWidget);

                  // Every answer widget reports to the same handler, which applies single choice
                  // and pushes the change on to the controller.
                  answerWidget.OnAnswerStateChanged += HandleOnAnswerStateChanged;
              }

              List<Trivia> trivias = controller.QuestionnaireDB.GetTrivias(question);
              foreach (Trivia trivia in trivias) {

                  GameObject triviaInstance = GameObject.Instantiate<GameObject>(this.prefabPnlTrivia);
                  RectTransform triviaInstanceRoot = triviaInstance.GetComponent<RectTransform>();
                  triviaInstanceRoot.SetParent(this.Root, false);
                  Text txtTrivia = triviaInstanceRoot.FindComponent<Text>(null);
                  txtTrivia.text = trivia.Content;
                  this.gameObjects.Add(triviaInstance);
              }

              GameObject pnlButtonImprintInstance = GameObject.Instantiate<GameObject>(prefabPnlButtonImprint);
              RectTransform pnlButtonImprintInstanceRoot = pnlButtonImprintInstance.GetComponent<RectTransform>();
              pnlButtonImprintInstanceRoot.SetParent(this.Root, false);
              ButtonWidget btnImprint = new ButtonWidget(pnlButtonImprintInstanceRoot);
              btnImprint.OnPress += HandleOnPress;
              this.gameObjects.Add(pnlButtonImprintInstance);

              // Runs once at build time, so a question whose stored state is already true opens
              // dimmed and locked.
              UpdateInteractableState();
          }

          //==============================
          // Methods
          //==============================

          public override void Destroy() {

              // Only the spawned children are destroyed, not the root, because the parent view
              // passes the same content root to every new question widget.
              foreach (GameObject gameObject in this.gameObjects) {

                  GameObject.Destroy(gameObject);
              }

              this.gameObjects.Clear();
          }

          public void SetAnswerState(Answer answer, bool state) {

              // The answer must belong to this question; an unknown answer makes the dictionary
              // indexer throw KeyNotFoundException.
              QuestionAnswerWidget widget = this.answerWidgets[answer];
              widget.SetState(state, true);
          }

          //==============================
          // Event Handlers
          //==============================

          private void HandleOnAnswerStateChanged(Answer answer, bool state, bool triggeredByUser) {

              // if answer was selected, single choice mode is on and was triggered by user
              // deselect all other answers
              if (state == true) {

                  bool isSingleChoice = (this.controller.QuestionnaireDB.GetQuestionType(question) == QuestionType.SINGLE_CHOICE);

                  // Deselection runs only when the user makes a selection on a single-choice
                  // question; selections applied from code leave the other answers as they are.
                  if (isSingleChoice == true && triggeredByUser == true) {
                      this.DeselectAllExcept(answer);
                  }
              }

              // The controller is updated after the local deselection, so this answer's change
              // reaches it once the other widgets have already been switched off.
              this.controller.SetAnswerState(answer, state, triggeredByUser);

              // Evaluation comes last, so the controller already holds this answer's state when it
              // updates the question state.
              this.EvaluateQuestion();
          }

          private void HandleOnPress(ButtonWidget obj) {

              if (this.OnShowImprintPressed != null) {
                  this.OnShowImprintPressed(this);
              }
          }

          //==============================
          // Helpers
          //==============================

          private void EvaluateQuestion() {

              Question question = this.question;
              this.controller.UpdateQuestionState(question);
              this.UpdateInteractableState();
          }

          private void DeselectAllExcept(Answer answer) {
              foreach (KeyValuePair<Answer, QuestionAnswerWidget> pair in answerWidgets) {

                  // Every widget except the one for the given answer is set to false.
                  if (pair.Key != answer) {
                      pair.Value.SetState(false, false);
                  }
              }
          }

          private void UpdateInteractableState() {

              // Interactivity is the inverse of the stored question state: true locks and dims the
              // answers, and false unlocks them at full opacity.
              bool questionState = this.controller.QuestionnaireDB.GetQuestionState(question);
              this.SetInteractable(!questionState);
          }

          private void SetInteractable(bool interactable) {

              foreach (QuestionAnswerWidget answerWidget in this.answerWidgets.Values) {

                  answerWidget.SetInteractable(interactable);
              }

              if(interactable == true) {

                  this.rootGroup.alpha = CANVAS_GROUP_ALPHA_INTERACTABLE;
              }
              else {

                  this.rootGroup.alpha = CANVAS_GROUP_ALPHA_NOT_INTERACTABLE;
              }
          }
      }
  }
