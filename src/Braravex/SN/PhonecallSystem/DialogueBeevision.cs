using Braravex.Unity.Engine;
using Braravex.Unity.Engine.Localization;
using Braravex.SN.DialogueSystem;
using DialogueSystem = Braravex.SN.DialogueSystem;
using Braravex.SN.PhonecallSystem.DialogueSystem;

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
