using DialogueSystem;
using Braravex.Unity.Engine.Localization;

namespace Braravex.SN.PhonecallSystem
{
    /// <summary>Dialog that is played when there is no camera.</summary>
    public class DialogueNoCamera : Dialogue
    {
        //(Constructors)
        public DialogueNoCamera()
        {
            CreateMessage("MESSAGE_1", LocalizationKey.DLG_NO_CAMERA_1)
            .AddText(LocalizationKey.DLG_NO_CAMERA_2);

            SetStartMessage("MESSAGE_1");

            Validate();

        }
    }

}
