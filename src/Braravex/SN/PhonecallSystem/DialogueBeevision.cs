/*
 * Defines a one-message phone dialogue that starts on that message and is validated once it is
 * built.
 */
using Braravex.Unity.Engine;
using Braravex.Unity.Engine.Localization;

namespace Braravex.SN.PhonecallSystem {
    public class DialogueBeevision : DialogueSystem.Dialogue {

        public DialogueBeevision() {
            this.CreateMessage("MESSAGE_1",
                LocalizationKey.BEE_VISION_INTRO);

            this.SetStartMessage("MESSAGE_1");

            this.Validate();
        }
    }
}
