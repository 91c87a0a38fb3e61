/*
 * Wraps a string identifier. Equality is not overridden, so two instances with the same identifier
 * still compare as different questionnaires.
 */
namespace Braravex.QuestionnaireSystem.Model
{
    public class Questionnaire
    {
        public string Identifier { get { return this.identifier; } }

        public Questionnaire (string identifier)
        {
            this.identifier = identifier;
        }

        public override string ToString ()
        {
            return string.Format ("[Questionnaire: Identifier={0}]", Identifier);
        }

        private readonly string identifier;
    }
}
