/*
 * Answer state of a question; UNANSWERED is its only value.
 */
namespace Braravex.QuestionnaireSystem.Model
{
    public enum QuestionState
    {
        UNANSWERED
    }
}
