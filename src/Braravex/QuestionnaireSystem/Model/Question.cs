/*
 * An immutable question with a localized header and content, each translated on every read. Its
 * UID comes from the content key only, so two questions that differ only in header share a UID.
 */
using Braravex.Unity.Engine.Localization;

namespace Braravex.QuestionnaireSystem.Model
{
    public class Question
    {
        public string				Header { get { return this.header.GetTranslation (); } }

        public string				Content { get { return this.content.GetTranslation (); } }

        public string UID { get { return this.content.Key; } }

        public Question ( LocalizationKey header, LocalizationKey content)
        {
            this.header		= header;

            this.content	= content;
        }

        public override string ToString ()
        {
            return string.Format ("[Question: Content={0}, Key={1}]", Content, this.content);
        }

        private readonly LocalizationKey				header;
        private readonly LocalizationKey				content;
    }
}
