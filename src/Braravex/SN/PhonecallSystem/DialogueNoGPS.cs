using DialogueSystem;
using Braravex.Unity.Engine.Localization;

namespace Braravex.SN.PhonecallSystem
{
    /// <summary>Dialog that is played when there is no GPS.</summary>
    public class DialogueNoGPS : Dialogue
    {
        //(Constructors)
        public DialogueNoGPS()
        {
            CreateMessage("MESSAGE_1", LocalizationKey.DLG_NO_GPS_1)
            .AddText(LocalizationKey.DLG_NO_GPS_2);

            SetStartMessage("MESSAGE_1");

            Validate();

        }
    }

}
