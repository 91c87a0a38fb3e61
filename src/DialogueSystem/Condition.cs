/*
 * Checks one predicate against the current value of a single tree variable, which it reads fresh
 * on every Validate. Before the tree is validated GetVar returns 0, so the predicate sees 0.
 */
using System;

namespace DialogueSystem {
    public class Condition {
        private readonly string varUid;
        private readonly Func<int, bool> func;
        private readonly DialogueTree tree;

        public Condition(DialogueTree tree, string varUid, Func<int, bool> func) {
            this.varUid = varUid;
            this.func = func;
            this.tree = tree;
        }

        public bool Validate() {
            int varValue = tree.GetVar(varUid);
            return func(varValue);
        }

        public string GetVarUid() {
            return varUid;
        }
    }
}
