/*
 * Stores one pending change to a tree variable and applies it through the owning answer's tree. A
 * relative change adds the value, and an absolute change assigns it.
 */
namespace DialogueSystem {
    public class VarChange {
        private readonly Answer answer;
        private readonly string varUid;
        private readonly int value;
        private readonly bool isRelative;

        public VarChange(Answer answer, string varUid, int value, bool isRelative) {
            this.answer = answer;
            this.varUid = varUid;
            this.value = value;
            this.isRelative = isRelative;
        }

        /// <summary>
        /// Goes through DialogueTree.ChangeVar, so it does nothing before validation and logs an
        /// error for an unknown variable.
        /// </summary>
        public void Execute() {
            answer.Return().ChangeVar(varUid, value, isRelative);
        }

        public string GetVarUid() {
            return varUid;
        }
    }
}
