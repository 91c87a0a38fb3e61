/*
 * Builds a looping waiting dialogue: TRY_AGAIN returns to MESSAGE_1, so it replays until QUIT is
 * picked, which leads to DUMMY.
 */
using DialogueSystem;
using Braravex.Unity.Engine.Localization;

namespace Braravex.SN.PhonecallSystem
{
    /// <summary>First waiting dialog</summary> 
    public class DialogueWaiting1 : Dialogue
    {

        public DialogueWaiting1()
        {
            CreateMessage("MESSAGE_1", LocalizationKey.DLG_WAITING_MSG_1)
                .AddText(LocalizationKey.DLG_WAITING_MSG_2)
                .AddAnswer("QUIT")
                .AddAnswer("TRY_AGAIN");

            // DUMMY has no text and is only the target of QUIT.
            CreateMessage("DUMMY", null);

            CreateAnswer("QUIT", LocalizationKey.DLG_WAITING_ANS_QUIT, "DUMMY", false);
            CreateAnswer("TRY_AGAIN", LocalizationKey.DLG_WAITING_ANS_TRY_AGAIN, "MESSAGE_1", false);

            SetStartMessage("MESSAGE_1");

            Validate();
        }
    }

}
