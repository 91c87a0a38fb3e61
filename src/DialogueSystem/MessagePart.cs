/*
 * Holds the localization key for one piece of a message's text and exposes it read-only through
 * LocalizationKey.
 */
using Braravex.Unity.Engine.Audio;
using Braravex.Unity.Engine.Localization;

namespace DialogueSystem {
    public class MessagePart {
        private LocalizationKey localizationKey;
        private SoundClip soundClip;

        public MessagePart(LocalizationKey localizationKey) {
            this.localizationKey = localizationKey;
        }

        public LocalizationKey LocalizationKey {
            get {
                return localizationKey;
            }
        }
    }
}
