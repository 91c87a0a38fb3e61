/*
 * A facade over one DialogueTree. Callers create variables, messages and answers, call
 * SetStartMessage, and then call Validate. After that they read GetCurrentMessage and
 * GetCurrentAnswers and advance with SelectAnswer. OnAnswerSelected fires only for answers created
 * with addCallback set to true. It fires during SelectAnswer, after that answer's variable changes
 * and before the current message moves.
 */
using System;
using Braravex.Unity.Engine.Localization;

namespace DialogueSystem {
    public class Dialogue {
        public event Action<Dialogue, Answer> OnAnswerSelected;

        private readonly DialogueTree dialogueTree;

        public Dialogue() {
            dialogueTree = new DialogueTree();
        }

        public void Validate() {
            dialogueTree.Validate();
        }

        public void Reset() {
            dialogueTree.Reset();
        }

        public void CreateVar(string uid, int value = 0) {
            dialogueTree.AddVar(uid, value);
        }

        /// <summary>
        /// Returns null when the uid already exists, so chaining on the result then fails.
        /// </summary>
        public Message CreateMessage(string uid, LocalizationKey bodyKey) {
            return dialogueTree.AddMessage(uid, bodyKey);
        }

        /// <summary>
        /// Also returns null on a duplicate uid, and in that case the callback is not attached.
        /// </summary>
        public Answer CreateAnswer(string uid, LocalizationKey bodyKey, string defaultTargetMessageUid, bool addCallback = false) {
            Answer answer = dialogueTree.AddAnswer(uid, bodyKey, defaultTargetMessageUid);
            if(addCallback) {
                answer.AddCallback(HandleOnSelectAnswer);
            }

            return answer;
        }

        public int GetVar(string uid) {
            return dialogueTree.GetVar(uid);
        }

        public void ChangeVar(string uid, int amount, bool isRelative) {
            dialogueTree.ChangeVar(uid, amount, isRelative);
        }

        public void SetStartMessage(string uid) {
            dialogueTree.SetStartMessage(uid);
        }

        public Answer[] GetCurrentAnswers() {
            return dialogueTree.GetCurrentAnswers();
        }

        public void SelectAnswer(Answer answer) {
            dialogueTree.SelectAnswer(answer);
        }

        public Message GetCurrentMessage() {
            return dialogueTree.GetCurrentMessage();
        }

        public string GetVarStates() {
            return dialogueTree.GetVarStates();
        }

        private void HandleOnSelectAnswer(Answer answer) {
            if(OnAnswerSelected != null) {
                OnAnswerSelected(this, answer);
            }
        }
    }
}
