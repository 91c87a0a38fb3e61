/*
 * Builds a two-branch phone dialogue: the INTRO message offers two answers, one leading to END_1
 * with three texts and the other to END_2 with two.
 */
using DialogueSystem;
using Braravex.Unity.Engine.Localization;

namespace Braravex.SN.PhonecallSystem
{
    /// <summary>Dialogue template</summary>
    public class DialogueTemplate : Dialogue
    {
        public DialogueTemplate()
        {
            // AddAnswer names answers by uid before CreateAnswer defines them below; Validate is
            // called only after every named message and answer exists.
            CreateMessage("INTRO", LocalizationKey.DLG_TEMPLATE_ENTRY_INTRO)
            .AddAnswer("INTRO_ANSWER_A")
            .AddAnswer("INTRO_ANSWER_B");

            CreateAnswer("INTRO_ANSWER_A", LocalizationKey.DLG_TEMPLATE_ENTRY_ANSWER_A, "END_1", false);
            CreateAnswer("INTRO_ANSWER_B", LocalizationKey.DLG_TEMPLATE_ENTRY_ANSWER_B, "END_2", false);

            CreateMessage("END_1", LocalizationKey.DLG_TEMPLATE_ENTRY_END_1_1)
            .AddText(LocalizationKey.DLG_TEMPLATE_ENTRY_END_1_2)
            .AddText(LocalizationKey.DLG_TEMPLATE_ENTRY_END_1_3);

            CreateMessage("END_2", LocalizationKey.DLG_TEMPLATE_ENTRY_END_2_1)
            .AddText(LocalizationKey.DLG_TEMPLATE_ENTRY_END_2_2);

            SetStartMessage("INTRO");

            Validate();
        }
    }
}
