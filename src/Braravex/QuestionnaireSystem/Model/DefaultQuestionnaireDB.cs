/*
 * Builds the whole questionnaire database at construction by probing I2 Localization terms whose
 * names follow a fixed key scheme, and registers what it finds through the protected Add methods
 * of the base class. Generic positive and negative reaction phonecalls are collected first. Then
 * each station type gets its optional intro and outro phonecalls, a questionnaire, and up to five
 * questions with their answers, per-answer reactions and trivia. Most scans count upward from 1
 * and stop at the first missing term, so a gap in the numbering cuts off everything after it. One
 * shared LinearDialogueFactory turns each found list of lines into a dialogue.
 */
using Braravex.SN.Stations;
using Braravex.Unity.Engine.Localization;
using I2.Loc;
using DialogueSystem;
using System.Collections.Generic;
using Braravex.SN.PhonecallSystem;
using UnityEngine;

namespace Braravex.QuestionnaireSystem.Model {
    public class DefaultQuestionnaireDB : QuestionnaireDB {
        /// <summary>
        /// Joins the parts of a term name; for station index 3, question 2 and answer 1 marked
        /// correct, the scheme yields "S3_Q2_A1_C".
        /// </summary>
        private const string SEPARATOR = "_";

        private const string KEY_STATION = "S";
        private const string KEY_QUESTION = "Q";
        private const string KEY_ANSWER = "A";
        private const string POSTFIX_TRIVIA = "DYK";
        private const string POSTFIX_REACTION = "REACTION";
        private const string POSTFIX_INTRO = "INTRO_DIALOGUE";
        private const string POSTFIX_OUTRO = "OUTRO_DIALOGUE";
        private const string POSTFIX_TITLE = "T";
        private const string POSTFIX_CORRECT_ANSWER = "C";

        private const string KEY_GENERIC_REACTION_NEGATIVE = "GENERIC_REACTION_NEGATIVE";
        private const string KEY_GENERIC_REACTION_POSITIVE = "GENERIC_REACTION_POSITIVE";

        /// <summary>
        /// Upper bounds on the upward scans; no more questions, answers or trivia than these are
        /// ever registered, whatever terms exist.
        /// </summary>
        private const int MAX_QUESTIONS = 5;
        private const int MAX_ANSWERS = 15;
        private const int MAX_TRIVIA = 1;

        /// <summary>
        /// Caps on the lines per reaction or intro/outro dialogue and on the number of generic
        /// phonecalls probed per polarity.
        /// </summary>
        private const int MAX_REACTION_LENGTH = 10;
        private const int MAX_GENERIC_REACTION_PHONECALLS = 10;
        private const int MAX_INTRO_OUTRO_PHONECALL_LENGTH = 10;

        public DefaultQuestionnaireDB() {
            // Generic answers for right/wrong responses are added to the DB.
            // If a reaction from a specific station or intro/outro from a specific station is missing,
            // the generic reaction is used.

            LinearDialogueFactory factory = new LinearDialogueFactory();

            // Create Generic reaction phonecalls
            CreateGenericFeedbackPhonecalls(true, KEY_GENERIC_REACTION_POSITIVE, factory);
            CreateGenericFeedbackPhonecalls(false, KEY_GENERIC_REACTION_NEGATIVE, factory);

            // The base constructor has already run by this point, so saved answer states are
            // loaded before any answer is registered.
            foreach (StationType stationType in StationType.ALL) {
                // Station keys use the numeric Index, so "S" plus index 3 gives "S3".
                string stationPostfix = stationType.Index.ToString();
                string stationKeyBase = KEY_STATION + stationPostfix;

                // Check if there are intro/outro for this station
                {
                    var introOutroInfos = new[] {
                        new { isIntro = true, baseKey = stationKeyBase + SEPARATOR + POSTFIX_INTRO },
                        new { isIntro = false, baseKey = stationKeyBase + SEPARATOR + POSTFIX_OUTRO },
                    };
                    foreach (var introOutroInfo in introOutroInfos) {
                        var keys = new List<LocalizationKey>();
                        for (int i = 0; i < MAX_INTRO_OUTRO_PHONECALL_LENGTH; ++i) {
                            // Line numbers are appended without a separator, e.g.
                            // "S3_INTRO_DIALOGUE1", "S3_INTRO_DIALOGUE2"; a missing line ends the
                            // dialogue even if later numbers exist.
                            string key = introOutroInfo.baseKey + (i + 1);
                            if (!LocalizationManager.HasTermTranslation(key)) {
                                break;
                            }

                            var locKey = new LocalizationKey(key);
                            keys.Add(locKey);
                        }

                        // A station without the first intro or outro line gets no phonecall, so
                        // TryGetIntroPhonecall or TryGetOutroPhonecall reports false for it.
                        if (keys.Count > 0) {
                            Dialogue dialogue = factory.Create(keys.ToArray());
                            var phonecall = new Phonecall(dialogue, false);
                            if (introOutroInfo.isIntro) {
                                this.AddIntroPhonecall(phonecall, stationType);
                            } else {
                                this.AddOutroPhonecall(phonecall, stationType);
                            }
                        }
                    }
                }

                // Every station type gets a questionnaire, even one that ends up with no
                // questions.
                Questionnaire questionnaire = this.AddQuestionnaire(new Questionnaire(stationKeyBase), stationType);

                // Check for questions
                for (int questionIndex = 0; questionIndex < MAX_QUESTIONS; ++questionIndex) {
                    string questionPostfix = KEY_QUESTION + (questionIndex + 1).ToString();
                    string questionKeyBase = stationKeyBase + SEPARATOR + questionPostfix;

                    // The question term itself is the content; the first missing "S3_Qn" ends the
                    // question scan for this station.
                    if (LocalizationManager.HasTermTranslation(questionKeyBase)) {
                        var contentKey = new LocalizationKey(questionKeyBase);
                        string titleKeyBase = questionKeyBase + SEPARATOR + POSTFIX_TITLE;
                        // A question without a "_T" title term keeps the placeholder key.
                        var titleKey = LocalizationKey.PLACEHOLDER;
                        if (LocalizationManager.HasTermTranslation(titleKeyBase)) {
                            titleKey = new LocalizationKey(titleKeyBase);
                        }

                        Question question = this.AddQuestion(new Question(titleKey, contentKey), questionnaire);

                        // Check for answers
                        for (int answerIndex = 0; answerIndex < MAX_ANSWERS; ++answerIndex) {
                            string answerPostfix = KEY_ANSWER + (answerIndex + 1).ToString();
                            string answerKeyBase = questionKeyBase + SEPARATOR + answerPostfix;
                            string correctAnswerKeyBase = answerKeyBase + SEPARATOR + POSTFIX_CORRECT_ANSWER;

                            // Check if there is an answer at all
                            if (!LocalizationManager.HasTermTranslation(answerKeyBase) && !LocalizationManager.HasTermTranslation(correctAnswerKeyBase)) {
                                break;
                            }

                            // Check if the answer is a correct one
                            string answerKey = answerKeyBase;
                            bool answerIsCorrect = false;
                            // When the "_C" term exists it wins over the plain one and marks the
                            // answer correct, so a correct answer's text is read from the "_C"
                            // key.
                            if (LocalizationManager.HasTermTranslation(correctAnswerKeyBase)) {
                                answerKey = correctAnswerKeyBase;
                                answerIsCorrect = true;
                            }
                            var contentLocKey = new LocalizationKey(answerKey);


                            Answer answer = this.AddAnswer(new Answer(contentLocKey, answerIsCorrect), question);

                            // Check if there is a specific reaction for this answer.
                            // Otherwise the generic right/wrong responses will be used.
                            string reactionKeyBase = answerKeyBase + SEPARATOR + POSTFIX_REACTION;
                            // A single unnumbered reaction term takes precedence; numbered lines
                            // "..._REACTION1", "..._REACTION2" are only probed when it is absent.
                            if (LocalizationManager.HasTermTranslation(reactionKeyBase)) {
                                var reactionLocKey = new LocalizationKey(reactionKeyBase);
                                this.AddFeedbackPhonecall(new Phonecall(factory.Create(new LocalizationKey[] { reactionLocKey }), false), answer);
                            } else {
                                var reactionKeys = new List<LocalizationKey>();
                                for (int reactionIndex = 0; reactionIndex < MAX_REACTION_LENGTH; ++reactionIndex) {
                                    string key = reactionKeyBase + (reactionIndex + 1).ToString();
                                    if (!LocalizationManager.HasTermTranslation(key)) {
                                        break;
                                    }

                                    var locKey = new LocalizationKey(key);
                                    reactionKeys.Add(locKey);
                                }

                                // With no reaction terms at all, no phonecall is stored and
                                // QuestionnaireDB.TryGetReactionPhonecall falls back to the
                                // generic lists.
                                if (reactionKeys.Count > 0) {
                                    this.AddFeedbackPhonecall(new Phonecall(factory.Create(reactionKeys.ToArray()), false), answer);
                                }
                            }
                        }

                        // Check for trivia
                        for (int triviaIndex = 0; triviaIndex < MAX_TRIVIA; ++triviaIndex) {
                            string triviaPostfix = POSTFIX_TRIVIA + (triviaIndex + 1).ToString();
                            string triviaKeyBase = questionKeyBase + SEPARATOR + triviaPostfix;

                            if (LocalizationManager.HasTermTranslation(triviaKeyBase)) {
                                var triviaContentKey = new LocalizationKey(triviaKeyBase);
                                Trivia trivia = this.AddTrivia(new Trivia(triviaContentKey), question);
                            }
                        }
                    }
                    else {
                        // No questions left for this questionnaire
                        break;
                    }

                }

            }
        }

        private void CreateGenericFeedbackPhonecalls(bool isPositive, string keyBase, LinearDialogueFactory factory) {
            var phonecalls = new List<Phonecall>();
            for (int i = 0; i < MAX_GENERIC_REACTION_PHONECALLS; ++i) {
                var keys = new List<LocalizationKey>();
                for (int j = 0; j < MAX_REACTION_LENGTH; ++j) {
                    string key = keyBase + "_" + (i + 1) + "_" + (j + 1);
                    if (!LocalizationManager.HasTermTranslation(key)) {
                        // No more phonecalls left
                        break;
                    }

                    var locKey = new LocalizationKey(key);
                    keys.Add(locKey);
                }

                if (keys.Count > 0) {
                    Dialogue dialogue = factory.Create(keys.ToArray());
                    var phonecall = new Phonecall(dialogue, false);
                    phonecalls.Add(phonecall);
                }
            }

            // Phonecalls are registered only after the scan, each into the positive or negative
            // list chosen by isPositive.
            foreach (Phonecall phonecall in phonecalls) {
                this.AddGenericFeedbackPhonecall(phonecall, isPositive);
            }

            // Logs how many phonecalls were found for this key base, which can be zero.
            Debug.Log("CreateGenericFeedbackPhonecalls:" + phonecalls.Count);
        }

    }
}
