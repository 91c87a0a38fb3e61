/*
 * An immutable answer option that pairs a localization key with a correctness flag. The text is
 * translated on every read of Content, and the UID is the key itself, so answers built from the
 * same key share a UID.
 */
using Braravex.Unity.Engine.Localization;

namespace Braravex.QuestionnaireSystem.Model
{
    public class Answer
    {
        public string				Content { get { return this.content.GetTranslation (); } }

        public bool					IsCorrect { get { return this.isCorrect; } }

        public string UID { get { return this.content.Key; } }

        public Answer ( LocalizationKey content, bool isCorrect)
        {
            this.content	= content;

            this.isCorrect	= isCorrect;
        }

        public override string ToString ()
        {
            return string.Format ("[Answer: Content={0}, Key={1}]", Content, this.content);
        }

        private readonly LocalizationKey			content;

        private readonly bool						isCorrect;
    }
}
