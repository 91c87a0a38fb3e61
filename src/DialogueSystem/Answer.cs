/*
 * A selectable reply in a dialogue tree. Builder calls record the default target message, an
 * ordered list of conditional targets, variable changes and callbacks. On selection the answer
 * applies its variable changes, runs its callbacks, and then returns the first conditional target
 * whose conditions pass, or the default if none pass. Return hands back the tree so that
 * definitions can be chained. The GetAll methods supply the uids that DialogueTree.Validate
 * checks.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Braravex.Unity.Engine.Localization;

namespace DialogueSystem {
    public class Answer {
        private readonly DialogueTree dialogueTree;
        private readonly string uid;
        private readonly string defaultTargetMessage;
        private readonly LocalizationKey body;
        private List<ConditionalTarget> conditionalTargets;
        private List<VarChange> varChanges;
        private List<Action<Answer>> actions;

        public Answer(DialogueTree dialogueTree, string uid, string defaultTargetMessage, LocalizationKey body) {
            this.dialogueTree = dialogueTree;
            this.uid = uid;
            this.defaultTargetMessage = defaultTargetMessage;
            this.body = body;

            varChanges = new List<VarChange>();
            conditionalTargets = new List<ConditionalTarget>();
            actions = new List<Action<Answer>>();
        }

        /// <summary>
        /// Returns the new target rather than this, so conditions can be chained onto it and
        /// ConditionalTarget.Return leads back here. The order in which targets are added sets
        /// their priority.
        /// </summary>
        public ConditionalTarget AddConditionalTargetMessage(string targetMessageUid, Linking linking = Linking.AND) {
            ConditionalTarget newTargetMessage = new ConditionalTarget(this, targetMessageUid, linking);
            conditionalTargets.Add(newTargetMessage);
            return newTargetMessage;
        }

        /// <summary>
        /// When relative is true the value is added; otherwise the variable is set to it.
        /// </summary>
        public Answer AddVarChange(string varUid, int value, bool relative) {
            varChanges.Add(new VarChange(this, varUid, value, relative));
            return this;
        }

        public Answer AddCallback(Action<Answer> action) {
            actions.Add(action);
            return this;
        }

        /// <summary>
        /// Variable changes run before the target is chosen, so conditions see the new values. If x
        /// starts at 0 and this answer adds 1, a condition x == 1 passes on this same selection.
        /// </summary>
        public string SelectAndReturnTargetMessageUid() {
            foreach(VarChange varChange in varChanges) {
                varChange.Execute();
            }

            // Callbacks also run before the target is resolved, in the order they were added.
            foreach(Action<Answer> action in actions) {
                action(this);
            }

            return GetTargetMessageUid();
        }

        public DialogueTree Return() {
            return dialogueTree;
        }

        public string GetText() {
            return body.GetTranslation();
        }

        /// <summary>
        /// The default goes at index 0 and the conditional targets follow. Null or empty uids are
        /// dropped, so an answer with no default target is not reported as missing a message.
        /// </summary>
        public string[] GetAllTargetMessageUids() {
            string[] allTargetMessageUids = new string[conditionalTargets.Count + 1];
            allTargetMessageUids[0] = defaultTargetMessage;

            for(int i = 0; i < conditionalTargets.Count; i++) {
                allTargetMessageUids[i + 1] = conditionalTargets[i].GetTargetMessageUid();
            }

            allTargetMessageUids = allTargetMessageUids.Where(result => !string.IsNullOrEmpty(result)).ToArray();

            return allTargetMessageUids;
        }

        public string[] GetAllVarChangeUids() {
            string[] allVarChangeUids = new string[varChanges.Count];
            for(int i = 0; i < varChanges.Count; i++) {
                allVarChangeUids[i] = varChanges[i].GetVarUid();
            }

            return allVarChangeUids;
        }

        /// <summary>
        /// Duplicates are removed across all targets, so each variable is reported at most once.
        /// </summary>
        public string[] GetAllConditionalVarUids() {
            List<string> allVarUids = new List<string>();
            foreach(ConditionalTarget conditionalTarget in conditionalTargets) {
                string[] conditionalVarUids = conditionalTarget.GetAffectedVarUids();

                foreach(string varUid in conditionalVarUids) {
                    if(!allVarUids.Contains(varUid)) {
                        allVarUids.Add(varUid);
                    }
                }
            }

            return allVarUids.ToArray();
        }

        public string GetUid() {
            return uid;
        }

        /// <summary>
        /// The first target that validates wins, so a broader condition added early hides later
        /// ones.
        /// </summary>
        private string GetTargetMessageUid() {
            foreach(ConditionalTarget conditionalTarget in conditionalTargets) {
                if(conditionalTarget.Validate()) {
                    return conditionalTarget.GetTargetMessageUid();
                }
            }

            return defaultTargetMessage;
        }
    }
}
