/*
 * Three seconds after Start, test begins running every three seconds, each time switching to the
 * language after the current one in the list.
 */
using UnityEngine;

namespace I2.Loc
{
    public class ToggleLanguage : MonoBehaviour
    {
        void Start()
        {
            Invoke("test", 3);
        }

        void test()
        {
            var languages = LocalizationManager.GetAllLanguages();
            int index = languages.IndexOf(LocalizationManager.CurrentLanguage);
            // An unknown current language falls back to index 0; otherwise the index wraps, so
            // with three languages 2 becomes 0.
            if (index < 0) index = 0;
            else index = (index + 1) % languages.Count;
            LocalizationManager.CurrentLanguage = languages[index];

            Invoke("test", 3);
        }
    }
}
