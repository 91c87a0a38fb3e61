using DialogueSystem;
using Braravex.Unity.Engine.Localization;

namespace Braravex.SN.PhonecallSystem
{
    /// <summary>Dialog, welcomes the player to the panorama house and tells 
    /// how to cycle between the images</summary> 
    public class DialoguePanorama : Dialogue
    {
        //(Constructors)
        public DialoguePanorama()
        {
            CreateMessage("MESSAGE_1", LocalizationKey.PANO_VIEW_INTRO);

            SetStartMessage("MESSAGE_1");

            Validate();
        }
    }
}
