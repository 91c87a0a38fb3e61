/*
 * Replaces the {PLAYER_COLOR} placeholder in the main translation with the Color/Red term's
 * translation, and does nothing when the translation is null or empty.
 */
using UnityEngine;

namespace I2.Loc
{
    public class CallbackNotification : MonoBehaviour
    {
        public void OnModifyLocalization()
        {
            if (string.IsNullOrEmpty(Localize.MainTranslation))
                return;
            var termToken = LocalizationManager.GetTermTranslation("Color/Red");
            Localize.MainTranslation = Localize.MainTranslation.Replace("{PLAYER_COLOR}", termToken);
        }
    }
}
