/*
 * Defines the intro phone dialogue: a first message made of six text lines, whose single answer
 * leads to a second, two-line message. Messages and answers are linked by string identifiers, and
 * the start message is set before the dialogue is validated.
 */
using Braravex.Unity.Engine;
using Braravex.Unity.Engine.Localization;

namespace Braravex.SN.PhonecallSystem {
    public class DialogueIntro : DialogueSystem.Dialogue {

        public DialogueIntro() {
            CreateMessage("MESSAGE_1",
                LocalizationKey.DLG_INTRO_MSG_1)
                .AddText(LocalizationKey.DLG_INTRO_MSG_2)
                .AddText(LocalizationKey.DLG_INTRO_MSG_3)
                .AddText(LocalizationKey.DLG_INTRO_MSG_4)
                .AddText(LocalizationKey.DLG_INTRO_MSG_5)
                .AddText(LocalizationKey.DLG_INTRO_MSG_6)
                .AddAnswer("ANSWER_1");

            CreateAnswer("ANSWER_1",
                LocalizationKey.DLG_INTRO_ANS_1,
                "MESSAGE_2");

            CreateMessage("MESSAGE_2",
                LocalizationKey.DLG_INTRO_MSG_7)
                .AddText(LocalizationKey.DLG_INTRO_MSG_8);

            SetStartMessage("MESSAGE_1");

            Validate();
        }
    }
}
