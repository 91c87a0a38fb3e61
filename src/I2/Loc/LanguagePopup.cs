/*
 * Holds a LanguageSource reference assigned in the inspector, with no behaviour.
 */
using UnityEngine;


namespace I2.Loc
{
    public class LanguagePopup : MonoBehaviour
    {
        public LanguageSource Source;
    }
}
