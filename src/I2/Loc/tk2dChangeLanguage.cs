/*
 * Switches the current I2 Localization language by name and ignores names the manager lacks; three
 * fixed wrappers pass English, French and Spanish.
 */
using UnityEngine;

namespace I2.Loc
{
    public class tk2dChangeLanguage : MonoBehaviour
    {
        public void SetLanguage_English() { SetLanguage("English"); }

        public void SetLanguage_French()  { SetLanguage("French");  }

        public void SetLanguage_Spanish() { SetLanguage("Spanish"); }

        public void SetLanguage(string LangName)
        {
            if (LocalizationManager.HasLanguage(LangName))
                LocalizationManager.CurrentLanguage = LangName;
        }
    }
}
