/*
 * Lazily creates a hidden, unsaved host object named GoogleTranslation the first time pInstance is
 * read, and returns its component from then on; if that object is destroyed, Unity's null check
 * makes the next read create a new one.
 */
using UnityEngine;

namespace I2.Loc
{
    // Simple MonoBehaviour to ensure that there is always a CoroutineManager
    public class CoroutineManager : MonoBehaviour
    {
        private static CoroutineManager mInstance;
        public static CoroutineManager pInstance
        {
            get
            {
                if (mInstance == null)
                {
                    GameObject obj = new GameObject("GoogleTranslation");
                    obj.hideFlags |= HideFlags.HideAndDontSave;
                    mInstance = obj.AddComponent<CoroutineManager>();
                }
                return mInstance;
            }
        }
    }
}
