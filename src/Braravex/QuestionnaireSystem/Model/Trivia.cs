/*
 * Wraps one localization key and resolves it to the current translation each time Content is read.
 */
using Braravex.Unity.Engine.Localization;
using UnityEngine;
namespace Braravex.QuestionnaireSystem.Model {
    public class Trivia {
        private readonly LocalizationKey content;

        public Trivia(LocalizationKey content) {
            this.content = content;
        }

        public string Content {
            get { return content.GetTranslation(); }
        }
    }
}
