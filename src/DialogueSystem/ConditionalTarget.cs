/*
 * A target message that an answer picks when its conditions hold. Conditions are added by variable
 * uid and predicate and are bound to the answer's tree. Linking decides how their results combine:
 * AND needs every condition and OR needs at least one. Return goes back to the answer for chained
 * definitions.
 */
using System.Collections.Generic;

namespace DialogueSystem {
    public class ConditionalTarget {
        private readonly Answer answer;
        private readonly string targetMessageUid;
        private readonly Linking linking;
        private List<Condition> conditions;

        public ConditionalTarget(Answer answer, string targetMessageUid, Linking linking) {
            this.answer = answer;
            this.targetMessageUid = targetMessageUid;
            this.linking = linking;
            this.conditions = new List<Condition>();
        }

        public ConditionalTarget AddCondition(string varUid, System.Func<int, bool> condition) {
            Condition newCondition = new Condition(answer.Return(), varUid, condition);
            conditions.Add(newCondition);
            return this;
        }

        /// <summary>
        /// Every condition is evaluated, with no short-circuit. With 3 conditions of which 2 pass,
        /// AND gives false and OR gives true. With no conditions, AND gives true (0 == 0) and OR
        /// gives false. Any other Linking value gives false.
        /// </summary>
        public bool Validate() {
            int validateCount = 0;
            foreach(Condition condition in conditions) {
                if(condition.Validate()) {
                    validateCount++;
                }
            }

            if(linking == Linking.AND && validateCount == conditions.Count) {
                return true;
            }
            else if(linking == Linking.OR && validateCount >= 1) {
                return true;
            }

            return false;
        }

        public string GetTargetMessageUid() {
            return targetMessageUid;
        }

        /// <summary>
        /// Each variable appears once even if several conditions test it.
        /// </summary>
        public string[] GetAffectedVarUids() {
            List<string> affectedVarUids = new List<string>();
            foreach(Condition condition in conditions) {
                string conditionVarUid = condition.GetVarUid();
                if(!affectedVarUids.Contains(conditionVarUid)) {
                    affectedVarUids.Add(conditionVarUid);
                }
            }

            return affectedVarUids.ToArray();
        }

        public Answer Return() {
            return answer;
        }
    }
}
