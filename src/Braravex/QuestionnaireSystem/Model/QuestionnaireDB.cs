/*
 * Holds the questionnaire model as sets of registered questionnaires, questions, answers and
 * trivia, plus dictionaries linking stations to questionnaires, questionnaires to questions,
 * questions to answers and trivia, and answers to reaction phonecalls. Subclasses fill it through
 * the protected Add methods, which require parents to be registered before children: a
 * questionnaire before its questions, and a question before its answers and trivia. Player
 * progress is a dictionary from answer UID to checked state, loaded from the game's IO handler at
 * construction and saved whenever SetAnswerState runs. Question and questionnaire results are
 * never stored; they are recomputed from answer states on each query.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Braravex.Exceptions;
using Braravex.SN.Stations;
using Braravex.SN.PhonecallSystem;
using Braravex.Engine.Core;
using Braravex.Engine.IO;

namespace Braravex.QuestionnaireSystem.Model {
    public class QuestionnaireDB {
        /// <summary>
        /// State given to an answer that has no saved entry for its UID, meaning unchecked.
        /// </summary>
        private const bool DEFAULT_ANSWER_STATE = false;
        private const QuestionState DEFAULT_QUESTION_STATE = QuestionState.UNANSWERED;

        /// <summary>
        /// Membership sets that the Add and Get methods check before using the linking
        /// dictionaries.
        /// </summary>
        private readonly HashSet<Question> questions;
        private readonly HashSet<Answer> answers;
        private readonly HashSet<Questionnaire> questionnaires;
        private readonly HashSet<Trivia> trivias;

        /// <summary>
        /// Kept in both directions so lookups from station to questionnaire and back are each a
        /// single dictionary read.
        /// </summary>
        private readonly Dictionary<StationType, Questionnaire> stationQuestionnaires;
        private readonly Dictionary<Questionnaire, StationType> questionnaireStations;
        private readonly Dictionary<Questionnaire, List<Question>> questionnaireQuestions;
        private readonly Dictionary<Question, List<Answer>> questionAnswers;
        private readonly Dictionary<Question, List<Trivia>> questionTrivias;
        private readonly Dictionary<Answer, Question> answerQuestions;
        private readonly Dictionary<Answer, Phonecall> answerPhonecalls;
        private readonly Dictionary<StationType, Phonecall> introPhonecalls;
        private readonly Dictionary<StationType, Phonecall> outroPhonecalls;
        private readonly List<Phonecall> genericNegativeAnswerPhonecalls;
        private readonly List<Phonecall> genericPositiveAnswerPhonecalls;

        /// <summary>
        /// Keyed by Answer.UID; this whole dictionary is what is loaded and saved under
        /// FILE_TYPE_ANSWER_STATES.
        /// </summary>
        private readonly Dictionary<string, bool> answerStates;
        private static readonly FileType FILE_TYPE_ANSWER_STATES = new FileType("QuestionnaireAnswerState", true, "1.0.0");

        public QuestionnaireDB() {
            this.questions = new HashSet<Question>();
            this.answers = new HashSet<Answer>();
            this.questionnaires = new HashSet<Questionnaire>();
            this.trivias = new HashSet<Trivia>();
            this.stationQuestionnaires = new Dictionary<StationType, Questionnaire>();
            this.questionnaireStations = new Dictionary<Questionnaire, StationType>();
            this.questionnaireQuestions = new Dictionary<Questionnaire, List<Question>>();
            this.questionAnswers = new Dictionary<Question, List<Answer>>();
            this.questionTrivias = new Dictionary<Question, List<Trivia>>();
            this.answerQuestions = new Dictionary<Answer, Question>();
            this.answerPhonecalls = new Dictionary<Answer, Phonecall>();
            this.genericNegativeAnswerPhonecalls = new List<Phonecall>();
            this.genericPositiveAnswerPhonecalls = new List<Phonecall>();
            this.introPhonecalls = new Dictionary<StationType, Phonecall>();
            this.outroPhonecalls = new Dictionary<StationType, Phonecall>();

            // Runs before any subclass constructor body, so answers registered afterwards already
            // see their stored values.
            this.answerStates = GameController.Self.IoHandler.Load<Dictionary<string, bool>>(FILE_TYPE_ANSWER_STATES);
        }

        // Getters
        public int AnswerCount {
            get { return this.answers.Count; }
        }
        public int QuestionCount {
            get { return this.questions.Count; }
        }
        public int QuestionnaireCount {
            get { return this.questionnaires.Count; }
        }
        /// <summary>
        /// Counts answers whose state matches IsCorrect, so an unchecked wrong answer counts just
        /// like a checked correct one; with A1 correct and A2 wrong, states true/false give 2 and
        /// true/true give 1.
        /// </summary>
        public int CorrectAnswerCount {
            get {
                return this.GetAnswerStates().Count((KeyValuePair<Answer, bool> pair) => { return pair.Value == pair.Key.IsCorrect; });
            }
        }
        /// <summary>
        /// Recomputes every question's state through GetQuestionState, which calls GetAnswers and
        /// so throws for a registered question that has no answers.
        /// </summary>
        public int CorrectQuestionCount {
            get {
                return this.GetQuestionStates().Values.Count((bool state) => { return state == true; });
            }
        }
        /// <summary>
        /// A questionnaire counts when all its questions are solved; one with no questions counts
        /// too, because All over an empty list is true.
        /// </summary>
        public int CorrectQuestionnaireCount {
            get {
                return this.GetQuestionnaireStates().Values.Count((bool state) => { return state == true; });
            }
        }

        /// <summary>
        /// Rejects a questionnaire already in the set; a second questionnaire for a station type
        /// that already has one makes the dictionary Add throw.
        /// </summary>
        protected Questionnaire AddQuestionnaire(Questionnaire questionnaire, StationType stationType) {
            if (this.questionnaires.Contains(questionnaire)) {
                throw new KeyAlreadyPresentException(questionnaire.ToString());
            }

            this.questionnaires.Add(questionnaire);
            this.stationQuestionnaires.Add(stationType, questionnaire);
            this.questionnaireStations.Add(questionnaire, stationType);

            return questionnaire;
        }
        /// <summary>
        /// Duplicates throw, and the parent questionnaire must already be registered; the question
        /// list is created on the first question and keeps the order of addition.
        /// </summary>
        protected Question AddQuestion(Question question, Questionnaire relatedQuestionnaire) {
            if (this.questions.Contains(question)) {
                throw new KeyAlreadyPresentException(question.ToString());
            }
            if (!this.questionnaires.Contains(relatedQuestionnaire)) {
                throw new Exception("Questionnaire has not been added yet: " + relatedQuestionnaire.ToString());
            }

            this.questions.Add(question);

            if (!this.questionnaireQuestions.ContainsKey(relatedQuestionnaire)) {
                this.questionnaireQuestions.Add(relatedQuestionnaire, new List<Question>());
            }
            this.questionnaireQuestions[relatedQuestionnaire].Add(question);

            return question;
        }
        /// <summary>
        /// Besides the ordered list per question, the reverse answer-to-question link is recorded
        /// so GetQuestion can find an answer's parent.
        /// </summary>
        protected Answer AddAnswer(Answer answer, Question relatedQuestion) {
            if (this.answers.Contains(answer)) {
                throw new KeyAlreadyPresentException(answer.ToString());
            }
            if (!this.questions.Contains(relatedQuestion)) {
                throw new Exception("Question has not been added yet: " + relatedQuestion.ToString());
            }

            this.answers.Add(answer);

            if (!this.questionAnswers.ContainsKey(relatedQuestion)) {
                this.questionAnswers.Add(relatedQuestion, new List<Answer>());
            }
            this.questionAnswers[relatedQuestion].Add(answer);
            this.answerQuestions.Add(answer, relatedQuestion);

            return answer;
        }
        /// <summary>
        /// Same rules as AddQuestion: no duplicate trivia, the parent question registered first,
        /// and the list created on first use.
        /// </summary>
        protected Trivia AddTrivia(Trivia trivia, Question relatedQuestion) {
            if (this.trivias.Contains(trivia)) {
                throw new KeyAlreadyPresentException(trivia.ToString());
            }
            if (!this.questions.Contains(relatedQuestion)) {
                throw new Exception("Question has not been added yet: " + relatedQuestion.ToString());
            }

            this.trivias.Add(trivia);

            if (!this.questionTrivias.ContainsKey(relatedQuestion)) {
                this.questionTrivias.Add(relatedQuestion, new List<Trivia>());
            }
            this.questionTrivias[relatedQuestion].Add(trivia);

            return trivia;
        }
        /// <summary>
        /// Unlike the other Add methods this assigns through the indexer, so a second call for the
        /// same answer replaces the earlier phonecall instead of throwing.
        /// </summary>
        protected Phonecall AddFeedbackPhonecall(Phonecall phonecall, Answer relatedAnswer) {
            if (!this.answers.Contains(relatedAnswer)) {
                throw new Exception("Answer has not been added yet: " + relatedAnswer.ToString());
            }

            this.answerPhonecalls[relatedAnswer] = phonecall;
            return phonecall;
        }
        /// <summary>
        /// Only one intro per station type; a second one throws.
        /// </summary>
        protected Phonecall AddIntroPhonecall(Phonecall phonecall, StationType relatedStationType) {
            if (this.introPhonecalls.ContainsKey(relatedStationType)) {
                throw new Exception("There is already an IntroPhonecall for StationType: " + relatedStationType);
            }

            this.introPhonecalls.Add(relatedStationType, phonecall);
            return phonecall;
        }
        protected Phonecall AddOutroPhonecall(Phonecall phonecall, StationType relatedStationType) {
            if (this.outroPhonecalls.ContainsKey(relatedStationType)) {
                throw new Exception("There is already an OutroPhonecall for StationType: " + relatedStationType);
            }

            this.outroPhonecalls.Add(relatedStationType, phonecall);
            return phonecall;
        }
        /// <summary>
        /// No duplicate check; the same phonecall can be added to a list more than once.
        /// </summary>
        protected Phonecall AddGenericFeedbackPhonecall(Phonecall phonecall, bool isPositive) {
            if (isPositive) {
                this.genericPositiveAnswerPhonecalls.Add(phonecall);
            } else {
                this.genericNegativeAnswerPhonecalls.Add(phonecall);
            }
            return phonecall;
        }

        /// <summary>
        /// Only the UID is used, so this works for any answer, registered or not, and every call
        /// saves the full dictionary through the IO handler.
        /// </summary>
        public void SetAnswerState(Answer answer, bool state) {
            string answerKey = answer.UID;
            if (!this.answerStates.ContainsKey(answerKey)) {
                this.answerStates.Add(answerKey, state);
            } else {
                this.answerStates[answerKey] = state;
            }

            GameController.Self.IoHandler.Save<Dictionary<string, bool>>(this.answerStates, FILE_TYPE_ANSWER_STATES);
        }
        public Questionnaire GetQuestionnaire(Station station) {
            return this.GetQuestionnaire(station.Type);
        }
        /// <summary>
        /// Throws KeyNotFoundException for a station type without a questionnaire;
        /// DefaultQuestionnaireDB registers one for each type in StationType.ALL.
        /// </summary>
        public Questionnaire GetQuestionnaire(StationType stationType) {
            if (!this.stationQuestionnaires.ContainsKey(stationType)) {
                throw new KeyNotFoundException(stationType.ToString());
            }

            return this.stationQuestionnaires[stationType];
        }
        public StationType GetStationType(Questionnaire questionnaire) {
            if (!this.questionnaireStations.ContainsKey(questionnaire)) {
                throw new KeyNotFoundException(questionnaire.ToString());
            }

            return this.questionnaireStations[questionnaire];
        }
        /// <summary>
        /// Both checks throw the same KeyNotFoundException, one for an unregistered answer and one
        /// for an answer with no parent link.
        /// </summary>
        public Question GetQuestion(Answer answer) {
            if (!this.answers.Contains(answer)) {
                throw new KeyNotFoundException(answer.ToString());
            }
            if (!this.answerQuestions.ContainsKey(answer)) {
                throw new KeyNotFoundException(answer.ToString());
            }

            return this.answerQuestions[answer];
        }
        /// <summary>
        /// Returns false for an unregistered answer. A registered answer without its own reaction
        /// gets a random phonecall from the generic list matching IsCorrect, and the result is true
        /// if that pick is not null.
        /// </summary>
        public bool TryGetReactionPhonecall(Answer answer, out Phonecall phonecall) {
            phonecall = null;

            if (!this.answers.Contains(answer)) {
                return false;
            }
            if (!this.answerPhonecalls.ContainsKey(answer)) {
                // As it is not an error, pick one of the generic answers and return it
                if (answer.IsCorrect) {
                    phonecall = this.genericPositiveAnswerPhonecalls.Random();
                } else {
                    phonecall = this.genericNegativeAnswerPhonecalls.Random();
                }

                // If that phonecall is null, something will be broken anyway
                return phonecall != null;
            }
            phonecall = this.answerPhonecalls[answer];

            return true;
        }
        /// <summary>
        /// Intro and outro lookups return false rather than throwing when a station has none.
        /// </summary>
        public bool TryGetIntroPhonecall(StationType stationType, out Phonecall phonecall) {
            return this.introPhonecalls.TryGetValue(stationType, out phonecall);
        }
        public bool TryGetOutroPhonecall(StationType stationType, out Phonecall phonecall) {
            return this.outroPhonecalls.TryGetValue(stationType, out phonecall);
        }
        /// <summary>
        /// An unknown questionnaire throws, while a known one without questions yields a new empty
        /// list; otherwise the stored list itself is returned, so changes made by the caller alter
        /// the database.
        /// </summary>
        public List<Question> GetQuestions(Questionnaire questionnaire) {
            if (!this.questionnaires.Contains(questionnaire)) {
                throw new KeyNotFoundException(questionnaire.ToString());
            }
            if (!this.questionnaireQuestions.ContainsKey(questionnaire)) {
                // As it is valid to have a questionnaire without any questions, return an empty list here.
                return new List<Question>();
            }

            return this.questionnaireQuestions[questionnaire];
        }
        /// <summary>
        /// Unlike GetQuestions and GetTrivias, a registered question with no answers throws here
        /// instead of yielding an empty list.
        /// </summary>
        public List<Answer> GetAnswers(Question question) {
            if (!this.questions.Contains(question)) {
                throw new KeyNotFoundException(question.ToString());
            }
            if (!this.questionAnswers.ContainsKey(question)) {
                throw new KeyNotFoundException(question.ToString());
            }

            return this.questionAnswers[question];
        }
        public List<Trivia> GetTrivias(Question question) {
            if (!this.questions.Contains(question)) {
                throw new KeyNotFoundException(question.ToString());
            }
            if (!this.questionTrivias.ContainsKey(question)) {
                // As it is valid for a question to not have trivias, return an empty list here.
                return new List<Trivia>();
            }

            return this.questionTrivias[question];
        }
        /// <summary>
        /// A missing state is filled with the default in memory only; it reaches disk when the next
        /// SetAnswerState saves the dictionary.
        /// </summary>
        public bool GetAnswerState(Answer answer) {
            string answerKey = answer.UID;

            if (!this.answers.Contains(answer)) {
                throw new KeyNotFoundException(answer.ToString());
            }
            if (!this.answerStates.ContainsKey(answerKey)) {
                this.answerStates.Add(answerKey, DEFAULT_ANSWER_STATE);
            }

            return this.answerStates[answerKey];
        }
        /// <summary>
        /// True only if every answer's state equals its IsCorrect, meaning all correct answers are
        /// checked and all wrong ones unchecked.
        /// </summary>
        public bool GetQuestionState(Question question) {
            if (!this.questions.Contains(question)) {
                throw new KeyNotFoundException(question.ToString());
            }

            List<Answer> relatedAnswers = this.GetAnswers(question);
            return relatedAnswers.All((Answer answer) => {
                return this.GetAnswerState(answer) == answer.IsCorrect;
            });
        }
        public bool GetQuestionnaireState(Questionnaire questionnaire) {
            if (!this.questionnaires.Contains(questionnaire)) {
                throw new KeyNotFoundException(questionnaire.ToString());
            }

            List<Question> relatedQuestions = this.GetQuestions(questionnaire);
            return relatedQuestions.All((Question question) => {
                return this.GetQuestionState(question) == true;
            });
        }

        /// <summary>
        /// Builds a new snapshot on each call; reading states this way also stores defaults for
        /// answers that had none.
        /// </summary>
        public Dictionary<Answer, bool> GetAnswerStates() {
            return this.answers.ToDictionary(
                (Answer answer) => { return answer; },
                (Answer answer) => { return this.GetAnswerState(answer); }
            );
        }
        /// <summary>
        /// Same snapshot pattern per question; this throws if any registered question has no
        /// answers, since GetQuestionState needs GetAnswers.
        /// </summary>
        public Dictionary<Question, bool> GetQuestionStates() {
            return this.questions.ToDictionary(
                (Question question) => { return question; },
                (Question question) => { return this.GetQuestionState(question); }
            );
        }
        public Dictionary<Questionnaire, bool> GetQuestionnaireStates() {
            return this.questionnaires.ToDictionary(
                (Questionnaire questionnaire) => { return questionnaire; },
                (Questionnaire questionnaire) => { return this.GetQuestionnaireState(questionnaire); }
            );
        }
        /// <summary>
        /// Derives the type from the count of answers marked correct: exactly one gives
        /// SINGLE_CHOICE, two or more give MULTIPLE_CHOICE, and none throws; GetAnswers also throws
        /// for a question without answers.
        /// </summary>
        public QuestionType GetQuestionType(Question question) {
            // Question types are somewhat redundant but help with differentiating questions between
            // single/multiple choice. If there was to be one solution in a class with multiple questions,
            // one could only add a single answer as correct. Multiple answers would then turn this question
            // in a multiple choice question. (Same thing for the inverse)
            List<Answer> relatedAnswers = this.GetAnswers(question);
            int correctAnswerCount = relatedAnswers.Count((Answer answer) => { return answer.IsCorrect; });

            if (correctAnswerCount == 0) {
                throw new Exception(question.ToString() + " has 0 correct answers.");
            }
            return correctAnswerCount == 1 ? QuestionType.SINGLE_CHOICE : QuestionType.MULTIPLE_CHOICE;
        }
    }
}
