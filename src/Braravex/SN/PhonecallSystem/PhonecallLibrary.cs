/*
 * Holds a fixed set of Phonecall instances that are built once, when the class is first used. The
 * general calls use hand-written Dialogue subclasses, and the station entry calls use
 * LinearDialogueFactory dialogues. Every field is static readonly, so each call and its dialogue
 * is shared by everything that uses the library.
 */
using DialogueSystem;
using Braravex.Unity.Engine.Localization;

namespace Braravex.SN.PhonecallSystem
{
    /// <summary>Legacy library class containing phonecalls (implementation no longer requires such a library).
    /// Station dialogs are still using it though.</summary>
    public static class PhonecallLibrary
    {
        /// <summary>
        /// Must stay declared above the station fields: static initializers run in textual order,
        /// and the station fields call Create on it while they are being initialised.
        /// </summary>
        private readonly static LinearDialogueFactory DIALOGUE_FACTORY = new LinearDialogueFactory();

        /// <summary>
        /// Only the two fields named FULLSCREEN pass true as the second Phonecall argument; all the
        /// others pass false.
        /// </summary>
        public readonly static Phonecall TEMPLATE_PHONECALL_FULLSCREEN = new Phonecall(new DialogueTemplate(), true);

        /// <summary>
        /// The two intro calls each get their own DialogueIntro instance instead of sharing one.
        /// </summary>
        public readonly static Phonecall INTRO_FULLSCREEN = new Phonecall(new DialogueIntro(), true);
        public readonly static Phonecall INTRO_OVERLAY = new Phonecall(new DialogueIntro(), false);
        public readonly static Phonecall WELCOME_BACK = new Phonecall(new DialogueWelcomeBack(), false);
        public readonly static Phonecall BEE_VISION_INTRO = new Phonecall(new DialogueBeevision(), false);
        public readonly static Phonecall PANO_VIEW_INTRO = new Phonecall(new DialoguePanorama(), false);
        public readonly static Phonecall NO_GPS = new Phonecall(new DialogueNoGPS(), false);
        public readonly static Phonecall NO_CAMERA = new Phonecall(new DialogueNoCamera(), false);
        /// <summary>
        /// Create puts the first key into a single MESSAGE and appends the rest as further texts,
        /// so this call shows three texts in order; the station 4 and 5 calls show four and the
        /// station 7 call shows five.
        /// </summary>
        public readonly static Phonecall STATION_1_ENTRY = new Phonecall(
            DIALOGUE_FACTORY.Create
            (
                LocalizationKey.S1_INTRO_DIALOGUE1,
                LocalizationKey.S1_INTRO_DIALOGUE2,
                LocalizationKey.S1_INTRO_DIALOGUE3
            ), false);
        public readonly static Phonecall STATION_4_ENTRY = new Phonecall(
            DIALOGUE_FACTORY.Create
            (
                LocalizationKey.S4_INTRO_DIALOGUE1,
                LocalizationKey.S4_INTRO_DIALOGUE2,
                LocalizationKey.S4_INTRO_DIALOGUE3,
                LocalizationKey.S4_INTRO_DIALOGUE4
            ), false);
        public readonly static Phonecall STATION_5_ENTRY = new Phonecall(
            DIALOGUE_FACTORY.Create
            (
                LocalizationKey.S5_INTRO_DIALOGUE1,
                LocalizationKey.S5_INTRO_DIALOGUE2,
                LocalizationKey.S5_INTRO_DIALOGUE3,
                LocalizationKey.S5_INTRO_DIALOGUE4
            ), false);
        public readonly static Phonecall STATION_6_ENTRY = new Phonecall(
            DIALOGUE_FACTORY.Create
            (
                LocalizationKey.S6_INTRO_DIALOGUE1,
                LocalizationKey.S6_INTRO_DIALOGUE2,
                LocalizationKey.S6_INTRO_DIALOGUE3
            ), false);
        public readonly static Phonecall STATION_7_ENTRY = new Phonecall(
            DIALOGUE_FACTORY.Create
            (
                LocalizationKey.S7_INTRO_DIALOGUE1,
                LocalizationKey.S7_INTRO_DIALOGUE2,
                LocalizationKey.S7_INTRO_DIALOGUE3,
                LocalizationKey.S7_INTRO_DIALOGUE4,
                LocalizationKey.S7_INTRO_DIALOGUE5
            ), false);
        public readonly static Phonecall STATION_8_ENTRY = new Phonecall(
            DIALOGUE_FACTORY.Create
            (
                LocalizationKey.S8_INTRO_DIALOGUE1,
                LocalizationKey.S8_INTRO_DIALOGUE2,
                LocalizationKey.S8_INTRO_DIALOGUE3
            ), false);
    }
}
