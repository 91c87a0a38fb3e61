/*
 * Whether a question takes one answer or several.
 */
namespace Braravex.QuestionnaireSystem.Model
{
    public enum QuestionType
    {
        SINGLE_CHOICE,
        MULTIPLE_CHOICE
    }
}
