/*
 * Holds a dialogue's variables, messages and answers in dictionaries keyed by uid. In the build
 * phase the Add methods fill these dictionaries. Validate then checks that every referenced
 * message, answer and variable exists, and marks the tree finalized only when nothing is missing.
 * Runtime reads and changes are gated by IsFinalized and return 0, null or empty while the tree is
 * unfinalized. SelectAnswer moves currentMessageUid along an answer's chosen target. Reset
 * restores the variables from their starting snapshot and returns to the start message.
 */
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using Braravex.Unity.Engine.Localization;

namespace DialogueSystem {
    public class DialogueTree {
        private readonly System.Random random;

        /// <summary>
        /// Initial values written by AddVar alongside vars, and copied back by Reset.
        /// </summary>
        private Dictionary<string, int> startVars;
        private Dictionary<string, int> vars;
        private Dictionary<string, Message> messages;
        private Dictionary<string, Answer> answers;

        private string startMessageUid;
        private string currentMessageUid;

        /// <summary>
        /// Only Validate sets this, and nothing clears it. A later failed Validate or a Reset
        /// leaves it true.
        /// </summary>
        private bool finalized;
        /// <summary>
        /// Logs an error each time it is read while false, so every gated call made too early logs
        /// once.
        /// </summary>
        private bool IsFinalized {
            get {
                if(!finalized) {
                    Debug.LogError("Can't interact with Dialogue: Dialogue is not validated yet! Please call Validate() first.");
                }

                return finalized;
            }
        }

        public DialogueTree() {
            random = new System.Random();

            startVars = new Dictionary<string, int>();
            vars = new Dictionary<string, int>();
            messages = new Dictionary<string, Message>();
            answers = new Dictionary<string, Answer>();
        }

        public void Validate() {
            bool hasNoErrors = true;

            // This checks the current message, which SetStartMessage also sets, so SetStartMessage
            // must be called before Validate.
            if(string.IsNullOrEmpty(currentMessageUid) || !messages.ContainsKey(currentMessageUid)) {
                Debug.LogError("No Start Message defined!");
                hasNoErrors = false;
            }

            foreach(Message message in messages.Values) {
                string[] answerUids = message.GetAnswerUids();
                // A message with no answers reports null rather than an empty array.
                if(answerUids != null) {
                    foreach(string answerUid in answerUids) {
                        if(!answers.ContainsKey(answerUid)) {
                            Debug.LogError("Missing Answer Detected: " + answerUid + ". Used in Message: " + message.GetUid());
                            hasNoErrors = false;
                        }
                    }
                }
            }

            foreach(Answer answer in answers.Values) {
                string[] allTargetMessageUids = answer.GetAllTargetMessageUids();
                foreach(string targetMessageUid in allTargetMessageUids) {
                    if(!messages.ContainsKey(targetMessageUid)) {
                        Debug.LogError("Missing Message Detected: " + targetMessageUid + ". Used in Answer: " + answer.GetUid());
                        hasNoErrors = false;
                    }
                }

                string[] allVarChangeUids = answer.GetAllVarChangeUids();
                foreach(string varUid in allVarChangeUids) {
                    if(!vars.ContainsKey(varUid)) {
                        Debug.LogError("Missing Var Detected: " + varUid + ". Used as VarChange in Answer: " + answer.GetUid());
                        hasNoErrors = false;
                    }
                }

                string[] allConditionalVarUids = answer.GetAllConditionalVarUids();
                foreach(string varUid in allConditionalVarUids) {
                    if(!vars.ContainsKey(varUid)) {
                        Debug.LogError("Missing Var Detected: " + varUid + ". Used as ConditionalTarget in Answer: " + answer.GetUid());
                        hasNoErrors = false;
                    }
                }
            }

            // All problems are logged in one pass before the result is decided.
            if(hasNoErrors) {
                finalized = true;
            }
            else {
                Debug.LogError("Validation failed, see errors above for more details.");
            }
        }

        /// <summary>
        /// A duplicate uid is logged and ignored, and the first value is kept.
        /// </summary>
        public void AddVar(string uid, int value) {
            if(vars.ContainsKey(uid)) {
                Debug.LogError(string.Format("Var with UID: {0} has already been added!\nExisting: {1}\nNew: {2}", uid, vars[uid], value));
                return;
            }

            vars.Add(uid, value);
            startVars.Add(uid, value);
        }

        public Message AddMessage(string uid, LocalizationKey bodyKey) {
            if(messages.ContainsKey(uid)) {
                Debug.LogError(string.Format("Message with UID: {0} has already been added!\nExisting: {1}", uid, messages[uid].ToString()));
                return null;
            }

            Message message = new Message(this, uid);
            message.AddText(bodyKey);
            messages.Add(uid, message);

            return message;
        }

        public Answer AddAnswer(string uid, LocalizationKey bodyKey, string defaultTargetMessageUid) {
            if(answers.ContainsKey(uid)) {
                Debug.LogError(string.Format("Answer with UID: {0} has already been added!\nExisting: {1}", uid, answers[uid]));
                return null;
            }

            Answer answer = new Answer(this, uid, defaultTargetMessageUid, bodyKey);
            answers.Add(uid, answer);

            return answer;
        }

        /// <summary>
        /// Returns 0 both before validation and for an unknown uid, which callers cannot tell apart
        /// from a real 0.
        /// </summary>
        public int GetVar(string uid) {
            if(!IsFinalized) {
                return 0;
            }

            int value = 0;
            if(vars.TryGetValue(uid, out value)) {
                return value;
            }

            Debug.LogError(string.Format("Var with UID: {0} could not be found. Please make sure you create it before getting it.", uid));
            return 0;
        }

        /// <summary>
        /// Relative: a value of 3 with amount −1 becomes 2. Absolute: it becomes −1. Unknown uids
        /// are logged and left unchanged.
        /// </summary>
        public void ChangeVar(string uid, int amount, bool isRelative) {
            if(!IsFinalized) {
                return;
            }

            int value = 0;
            if(!vars.TryGetValue(uid, out value)) {
                Debug.LogError(string.Format("Var with UID: {0} could not be found. Please make sure you create it before changing it.", uid));
                return;
            }

            if(isRelative) {
                value += amount;
            }
            else {
                value = amount;
            }

            vars[uid] = value;
        }

        /// <summary>
        /// Sets the current message as well, without checking that the uid exists. Validate checks
        /// it later.
        /// </summary>
        public void SetStartMessage(string uid) {
            startMessageUid = uid;
            SetCurrentMessage(uid);
        }

        public void SetCurrentMessage(string uid) {
            currentMessageUid = uid;
        }

        public Answer[] GetCurrentAnswers() {
            if(!IsFinalized) {
                return null;
            }

            Message message = GetCurrentMessage();
            return GetAnswers(message);
        }

        /// <summary>
        /// Returns null when the message has no answers. An unknown answer uid leaves a null entry
        /// and logs an error.
        /// </summary>
        public Answer[] GetAnswers(Message message) {
            string[] answerUids = message.GetAnswerUids();
            if(answerUids == null) {
                return null;
            }

            Answer[] answers = new Answer[answerUids.Length];
            for(int i = 0; i < answerUids.Length; i++) {
                answers[i] = GetAnswer(answerUids[i]);
            }

            return answers;
        }

        /// <summary>
        /// The answer's variable changes and callbacks run even when it has no target. An empty
        /// target leaves the current message unchanged.
        /// </summary>
        public void SelectAnswer(Answer answer) {
            if(!IsFinalized) {
                return;
            }

            string targetMessageUid = answer.SelectAndReturnTargetMessageUid();
            if(string.IsNullOrEmpty(targetMessageUid)) {
                return;
            }

            Message nextMessage = GetMessage(targetMessageUid);
            SetCurrentMessage(nextMessage.GetUid());
        }

        public Message GetMessage(string uid) {
            Message message = null;
            if(!messages.TryGetValue(uid, out message)) {
                Debug.LogError(string.Format("Message with UID: {0} could not be found. Please make sure you create it before getting it.", uid));
            }

            return message;
        }

        public Message GetCurrentMessage() {
            if(!IsFinalized) {
                return null;
            }

            return GetMessage(currentMessageUid);
        }

        /// <summary>
        /// Writes one "key: value" line per variable, in dictionary enumeration order.
        /// </summary>
        public string GetVarStates() {
            if(!IsFinalized) {
                return string.Empty;
            }

            StringBuilder stringBuilder = new StringBuilder();
            foreach(var kvp in vars) {
                stringBuilder.Append(kvp.Key);
                stringBuilder.Append(": ");
                stringBuilder.Append(kvp.Value.ToString());
                stringBuilder.AppendLine();
            }

            return stringBuilder.ToString();
        }

        public void Reset() {
            // Copies startVars into a new dictionary so that later ChangeVar calls cannot alter
            // the snapshot. Reset is not gated by finalization.
            vars = new Dictionary<string, int>(startVars);
            SetCurrentMessage(startMessageUid);
        }

        private Answer GetAnswer(string uid) {
            Answer answer = null;
            if(!answers.TryGetValue(uid, out answer)) {
                Debug.LogError(string.Format("Answer with UID: {0} could not be found. Please make sure you create it before getting it.", uid));
            }

            return answer;
        }
    }
}
