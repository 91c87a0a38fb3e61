/*
 * A dialogue node that holds ordered text parts and a list of answer uids. Answers are stored only
 * by uid and are resolved through the owning tree, so they can be added before the answers
 * themselves exist. DialogueTree.Validate reports any uid that was never created.
 */
using System.Collections.Generic;
using Braravex.Unity.Engine.Localization;

namespace DialogueSystem {
    public class Message {
        private readonly DialogueTree tree;
        private readonly string uid;

        private readonly List<MessagePart> messageParts;
        private List<string> answerUids;

        public Message(DialogueTree tree, string uid) {
            this.tree = tree;
            this.uid = uid;

            this.messageParts = new List<MessagePart>();
            this.answerUids = new List<string>();
        }

        public Message AddText(LocalizationKey localizationKey) {
            MessagePart messagePart = new MessagePart(localizationKey);
            messageParts.Add(messagePart);
            return this;
        }

        /// <summary>
        /// Neither duplicates nor existence are checked here. A uid added twice shows up twice
        /// among the answers.
        /// </summary>
        public Message AddAnswer(string answerUid) {
            answerUids.Add(answerUid);
            return this;
        }

        /// <summary>
        /// Null, not an empty array, signals that there are no answers, and DialogueTree checks for
        /// it.
        /// </summary>
        public string[] GetAnswerUids() {
            if(answerUids.Count == 0) {
                return null;
            }

            return answerUids.ToArray();
        }

        public Answer[] GetAnswers() {
            return tree.GetAnswers(this);
        }

        public MessagePart[] GetMessageParts() {
            return messageParts.ToArray();
        }

        public string GetUid() {
            return uid;
        }
    }
}
