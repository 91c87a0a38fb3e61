/*
 * Drives a question-and-answer flow on top of a QuestionnaireDB. Entering a station loads that
 * station's questionnaire and makes its first question current. Answer selections are written to
 * the database, announced through events, and may schedule a delayed reaction phonecall. All
 * answer and questionnaire state lives in the database; the controller itself only remembers the
 * current questionnaire and question. Callers change answers with SetAnswerState and then call
 * UpdateQuestionState, which reads the stored selections back to raise the question and
 * questionnaire state events.
 */
using Braravex.SN.PhonecallSystem;
using Braravex.SN.Stations;
using Braravex.QuestionnaireSystem.Model;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using Debug = UnityEngine.Debug;
using Braravex.Engine.Core;

namespace Braravex.QuestionnaireSystem.Control
{
    public class QuestionnaireController
    {
        public const float QUESTIONNAIRE_COMPLETE_PHONECALL_DELAY_SECONDS = 0.6f;

        private const float REACTION_PHONECALL_DELAY_SECONDS = 0.5f;
        
        public event Action<QuestionnaireController, Questionnaire> OnQuestionnaireSet;

        public event Action<QuestionnaireController, Question> OnQuestionSet;

        /// <summary>
        /// correctState is true when the selection matches the answer's correctness, so an
        /// unselected wrong answer also reports true; selectedByUser is passed through unchanged.
        /// </summary>
        public delegate void AnswerStateChangedHandler (QuestionnaireController controller, Answer answer, bool state, bool correctState, bool selectedByUser);

        public event AnswerStateChangedHandler OnAnswerStateChanged;

        public event Action<QuestionnaireController, Answer> OnCorrectAnswerSelected;

        public event Action<QuestionnaireController, Answer> OnWrongAnswerSelected;

        public event Action<QuestionnaireController, Question, bool> OnQuestionStateChanged;

        /// <summary>
        /// (QuestionnaireController, Questionnaire, state)
        /// </summary>
        public event Action<QuestionnaireController, Questionnaire, bool> OnQuestionnaireStateChanged;

        /// <summary>
        /// Raised when a reaction phonecall started from SetAnswerState finishes.
        /// </summary>
        public event Action<QuestionnaireController, Phonecall> OnFeedbackPhonecallComplete;

        public Questionnaire CurrentQuestionnaire { get { return this.currentQuestionnaire; } }

        public Question CurrentQuestion { get { return this.currentQuestion; } }

        public QuestionnaireDB QuestionnaireDB { get { return this.questionnaireDB; } }

        public QuestionnaireController ( )
        {
            // The controller creates and owns its database, and exposes it read-only through the
            // QuestionnaireDB property.
            this.questionnaireDB    = new DefaultQuestionnaireDB();
        }

        public void RegisterEventHandlers (StationController stationController)
        {
            // Station entry is the only event observed. Each entered station replaces the current
            // questionnaire unless it maps to the same instance.
            stationController.OnStationEntered += HandleOnStationEntered;
        }

        public void SelectQuestion (Question question)
        {
            this.SetQuestion(question);
        }

        public void SetAnswerState ( Answer answer, bool isSelected, bool selectedByUser )
        {
            // Stored before anything else so that handlers of the events below, and a later
            // UpdateQuestionState, read the new selection.
            this.questionnaireDB.SetAnswerState(answer, isSelected);

            // The answer counts as correct when its selection state matches IsCorrect. Selecting a
            // correct answer or leaving a wrong one unselected gives true; selecting a wrong
            // answer or deselecting a correct one gives false.
            var isCorrect = false;

            if (isSelected == true && answer.IsCorrect == true)
            {
                isCorrect = true;
            }

            if (isSelected == false && answer.IsCorrect == false)
            {
                isCorrect = true;
            }

            // Deselection raises only OnAnswerStateChanged. Reaction calls and the correct/wrong
            // events are tied to selecting.
            if ((isSelected) == true)
            {
                Phonecall reactionCall = null;

                if (this.questionnaireDB.TryGetReactionPhonecall(answer, out reactionCall))
                {
                    // The call starts 0.5 seconds later, after the correct/wrong events below have
                    // already been raised. Its completion is forwarded through
                    // OnFeedbackPhonecallComplete.
                    SlaveMB.Self.ExecuteDelayed(() =>
                    {
                        GameController.Self.StartPhonecall(reactionCall, HandleOnPhonecallComplete);
                    }, REACTION_PHONECALL_DELAY_SECONDS);
                }

                if (isCorrect)
                {
                    if (this.OnCorrectAnswerSelected != null)
                    {
                        this.OnCorrectAnswerSelected(this, answer);
                    }
                }
                else
                {
                    if (this.OnWrongAnswerSelected != null)
                    {
                        this.OnWrongAnswerSelected(this, answer);
                    }
                }

            }

            if (this.OnAnswerStateChanged != null)
            {
                this.OnAnswerStateChanged(this, answer, isSelected, isCorrect, selectedByUser);
            }
        }

        /// <summary>
        /// SetAnswerState does not trigger this, so call it after the answer changes have been
        /// stored.
        /// </summary>
        public void UpdateQuestionState (Question question)
        {
            var result = EvaluateQuestionState(question);

            SetQuestionState(question, result);
        }

        private void SetQuestionState (Question question, bool state)
        {
            if (this.OnQuestionStateChanged != null)
            {
                this.OnQuestionStateChanged(this, question, state);
            }

            if (this.OnQuestionnaireStateChanged != null)
            {
                // The questionnaire state is queried for the current questionnaire rather than
                // derived from the question passed in, and only when someone is subscribed.
                var questionnaire = this.currentQuestionnaire;
                var questionnaireState = this.questionnaireDB.GetQuestionnaireState(questionnaire);

                this.OnQuestionnaireStateChanged(this, questionnaire, questionnaireState);
            }
        }

        /// <summary>
        /// True only when every answer's stored selection equals its IsCorrect. Example: correct A
        /// selected, wrong B unselected, correct C unselected gives false because C mismatches. A
        /// question with no answers evaluates to true.
        /// </summary>
        private bool EvaluateQuestionState (Question question)
        {
            var answers				= this.questionnaireDB.GetAnswers(question);
            var incorrectSelectionCount	= answers.Count((answer) =>
                {
                    var correctState = (answer.IsCorrect == this.questionnaireDB.GetAnswerState (answer));

                    return (! correctState);
                });

            var anyAnswerSelectedIncorrectly = answers.Any((answer) =>
                {
                    var correctState = (answer.IsCorrect == this.questionnaireDB.GetAnswerState (answer));

                    return (! correctState);
                });

            if (anyAnswerSelectedIncorrectly)
            {
                return false;
            }

            return true;
        }

        private void HandleOnStationEntered (Station station)
        {
            var questionnaire		= this.questionnaireDB.GetQuestionnaire (station);

            SetQuestionnaire (questionnaire);
        }

        private void HandleOnPhonecallComplete (Phonecall phonecall)
        {
            Debug.Log("HandleOnPhonecallComplete@QuestionnaireController" + ": " + "Phonecall=" + phonecall);

            if (this.OnFeedbackPhonecallComplete != null)
            {
                this.OnFeedbackPhonecallComplete(this, phonecall);
            }
        }

        private void SetQuestionnaire (Questionnaire questionnaire)
        {
            // This is a reference comparison, since Questionnaire does not override equality.
            // Re-entering a station with the same questionnaire keeps the current question and
            // raises no events.
            if (this.currentQuestionnaire == questionnaire)
            {
                return;
            }

            this.currentQuestionnaire = questionnaire;

            if (this.OnQuestionnaireSet != null)
            {
                this.OnQuestionnaireSet (this, questionnaire);
            }

            var questions = this.questionnaireDB.GetQuestions(this.currentQuestionnaire);

            // With no questions, the previous current question stays set even though the
            // questionnaire changed.
            if (questions.Count == 0)
            {
                return;
            }

            // The first question in the list becomes current.
            SetQuestion (this.questionnaireDB.GetQuestions (this.currentQuestionnaire) [0]);
        }

        private void SetQuestion (Question question)
        {
            // Selecting the question that is already current raises no OnQuestionSet.
            if (this.currentQuestion == question)
            {
                return;
            }

            this.currentQuestion = question;

            if (this.OnQuestionSet != null)
            {
                this.OnQuestionSet (this, question);
            }
        }

        private readonly Dictionary<Questionnaire, List<Question>>	questionnaireQuestions;

        private readonly QuestionnaireDB							questionnaireDB;

        private Questionnaire										currentQuestionnaire;

        private Question											currentQuestion;
    }
}
