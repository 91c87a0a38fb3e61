/*
 * Enables TouchInputModule on mobile device builds and StandaloneInputModule everywhere else,
 * including the editor. Both modules must be on this GameObject, or GetComponent returns null and
 * Start throws.
 */
using UnityEngine;
using UnityEngine.EventSystems;

namespace Braravex {
    public class PlatformDependentInputModuleSelector : MonoBehaviour {

        void Start() {

            TouchInputModule inputTouch = GetComponent<TouchInputModule>();
            StandaloneInputModule inputStandalone = GetComponent<StandaloneInputModule>();

            if (Application.isMobilePlatform && !Application.isEditor) {

                inputTouch.enabled = true;
                inputStandalone.enabled = false;

            } else {

                inputTouch.enabled = false;
                inputStandalone.enabled = true;
            }
        }

    }
}
