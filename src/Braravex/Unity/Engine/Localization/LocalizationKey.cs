/*
 * Wraps the term keys used with the I2 Localization plugin and turns each one into translated text
 * and, where present, a spoken audio clip for the current language. Every static field below is
 * built from a string literal through the implicit string-to-key conversion, which runs the
 * constructor and registers the instance in a shared static set. SetLanguage sets the global
 * current language in LocalizationManager, and both GetTranslation and TryGetSoundClip read that
 * state on every call, so a language change affects all keys at once. GetTranslation fills
 * numbered format slots with the translations of nested placeholder keys, and it returns readable
 * marker text rather than throwing when a term or its text is absent. Because of the implicit
 * conversion back to string, a key can be passed anywhere a string is expected and yields its
 * translation.
 */
using System.Collections.Generic;
using Braravex.Unity.Engine.Audio;
using I2.Loc;
using UnityEngine;

namespace Braravex.Unity.Engine.Localization {
	[System.Serializable()]
	public class LocalizationKey {
		/// <summary>
		/// Each field is created by the implicit conversion at the bottom of the class, so the
		/// literal on the right is the exact term name looked up in the I2 source and the suffix of
		/// the localized audio file name. Renaming a field is harmless, but changing its string
		/// breaks both lookups unless the term and the audio asset are renamed to match.
		/// </summary>
		public static readonly LocalizationKey APP_TITLE = "APP_TITLE";
        public static readonly LocalizationKey CALL_TITLE = "CALL_TITLE";
        public static readonly LocalizationKey AVATAR_NAME = "AVATAR_NAME";
        public static readonly LocalizationKey TXT_THANKS_FOR_PLAYING = "TXT_THANKS_FOR_PLAYING";
    	public static readonly LocalizationKey TXT_THE_END = "TXT_THE_END";
		public static readonly LocalizationKey QST_TEMPLATE_QUESTION_1 = "QST_TEMPLATE_QUESTION_1";
        public static readonly LocalizationKey QST_TEMPLATE_QUESTION_1_ANSWER_1 = "QST_TEMPLATE_QUESTION_1_ANSWER_1";
	    public static readonly LocalizationKey QST_TEMPLATE_QUESTION_1_ANSWER_2 = "QST_TEMPLATE_QUESTION_1_ANSWER_2";
	    public static readonly LocalizationKey QST_TEMPLATE_QUESTION_1_ANSWER_3 = "QST_TEMPLATE_QUESTION_1_ANSWER_3";
	    public static readonly LocalizationKey QST_TEMPLATE_QUESTION_2 = "QST_TEMPLATE_QUESTION_2";
	    public static readonly LocalizationKey QST_TEMPLATE_QUESTION_2_ANSWER_1 = "QST_TEMPLATE_QUESTION_2_ANSWER_1";
	    public static readonly LocalizationKey QST_TEMPLATE_QUESTION_2_ANSWER_2 = "QST_TEMPLATE_QUESTION_2_ANSWER_2";
	    public static readonly LocalizationKey QST_TEMPLATE_QUESTION_2_ANSWER_3 = "QST_TEMPLATE_QUESTION_2_ANSWER_3";
	    public static readonly LocalizationKey QST_TEMPLATE_QUESTION_3 = "QST_TEMPLATE_QUESTION_3";
	    public static readonly LocalizationKey QST_TEMPLATE_QUESTION_3_ANSWER_1 = "QST_TEMPLATE_QUESTION_3_ANSWER_1";
	    public static readonly LocalizationKey QST_TEMPLATE_QUESTION_3_ANSWER_2 = "QST_TEMPLATE_QUESTION_3_ANSWER_2";
	    public static readonly LocalizationKey QST_TEMPLATE_QUESTION_3_ANSWER_3 = "QST_TEMPLATE_QUESTION_3_ANSWER_3";
		public static readonly LocalizationKey STN_NAME_TEMPLATE_1 = "STN_NAME_TEMPLATE_1";
		public static readonly LocalizationKey DLG_TEMPLATE_ENTRY_INTRO = "DLG_TEMPLATE_ENTRY_INTRO";
		public static readonly LocalizationKey DLG_TEMPLATE_ENTRY_ANSWER_A = "DLG_TEMPLATE_ENTRY_ANSWER_A";
		public static readonly LocalizationKey DLG_TEMPLATE_ENTRY_ANSWER_B = "DLG_TEMPLATE_ENTRY_ANSWER_B";
		public static readonly LocalizationKey DLG_TEMPLATE_ENTRY_END_1_1 = "DLG_TEMPLATE_ENTRY_END_1_1";
		public static readonly LocalizationKey DLG_TEMPLATE_ENTRY_END_1_2 = "DLG_TEMPLATE_ENTRY_END_1_2";
		public static readonly LocalizationKey DLG_TEMPLATE_ENTRY_END_1_3 = "DLG_TEMPLATE_ENTRY_END_1_3";
		public static readonly LocalizationKey DLG_TEMPLATE_ENTRY_END_2_1 = "DLG_TEMPLATE_ENTRY_END_2_1";
		public static readonly LocalizationKey DLG_TEMPLATE_ENTRY_END_2_2 = "DLG_TEMPLATE_ENTRY_END_2_2";
		public static readonly LocalizationKey STN_NAME_1 = "STN_NAME_1";
		public static readonly LocalizationKey STN_NAME_2 = "STN_NAME_2";
		public static readonly LocalizationKey STN_NAME_3 = "STN_NAME_3";
		public static readonly LocalizationKey STN_NAME_4 = "STN_NAME_4";
		public static readonly LocalizationKey STN_NAME_5 = "STN_NAME_5";
		public static readonly LocalizationKey STN_NAME_6 = "STN_NAME_6";
		public static readonly LocalizationKey STN_NAME_7 = "STN_NAME_7";
		public static readonly LocalizationKey STN_NAME_8 = "STN_NAME_8";
		public static readonly LocalizationKey STN_NAME_9 = "STN_NAME_9";
		public static readonly LocalizationKey STN_NAME_10 = "STN_NAME_10";
		public static readonly LocalizationKey MAP_TAB_FERRY = "MAP_TAB_FERRY";
		public static readonly LocalizationKey MAP_TAB_LOCATION = "MAP_TAB_LOCATION";
		public static readonly LocalizationKey MAP_TAB_MUSEUM = "MAP_TAB_MUSEUM";
		public static readonly LocalizationKey MAP_TAB_WC = "MAP_TAB_WC";
		public static readonly LocalizationKey MAP_TAB_RESTAURANT = "MAP_TAB_RESTAURANT";
		public static readonly LocalizationKey MAP_TAB_PARK = "MAP_TAB_PARK";
		public static readonly LocalizationKey MAP_TAB_SIGHTSEEING = "MAP_TAB_SIGHTSEEING";
		public static readonly LocalizationKey MAP_TAB_TRAIN_STATION = "MAP_TAB_TRAIN_STATION";
		public static readonly LocalizationKey MAP_TAB_RESULT = "MAP_TAB_RESULT";
		public static readonly LocalizationKey BACK = "BACK";
		public static readonly LocalizationKey MAP_CENTER_ON_LOCATION = "MAP_CENTER_ON_LOCATION";
		public static readonly LocalizationKey BTN_BACK_TO_MAP ="BTN_BACK_TO_MAP";
		public static readonly LocalizationKey DLG_INTRO_MSG_1 = "DLG_INTRO_MSG_1";
		public static readonly LocalizationKey DLG_INTRO_MSG_2 = "DLG_INTRO_MSG_2";
		public static readonly LocalizationKey DLG_INTRO_MSG_3 = "DLG_INTRO_MSG_3";
		public static readonly LocalizationKey DLG_INTRO_MSG_4 = "DLG_INTRO_MSG_4";
		public static readonly LocalizationKey DLG_INTRO_MSG_5 = "DLG_INTRO_MSG_5";
		public static readonly LocalizationKey DLG_INTRO_MSG_6 = "DLG_INTRO_MSG_6";
		public static readonly LocalizationKey DLG_INTRO_ANS_1 = "DLG_INTRO_ANS_1";
		public static readonly LocalizationKey DLG_INTRO_MSG_7 = "DLG_INTRO_MSG_7";
		public static readonly LocalizationKey DLG_INTRO_MSG_8 = "DLG_INTRO_MSG_8";
		public static readonly LocalizationKey DLG_INTRO_MSG_9 = "DLG_INTRO_MSG_9";
		public static readonly LocalizationKey DLG_INTRO_MSG_10 = "DLG_INTRO_MSG_10";
		public static readonly LocalizationKey DLG_WELCOME_BACK_MSG_1 = "DLG_WELCOME_BACK_MSG_1";
		public static readonly LocalizationKey DLG_WELCOME_BACK_MSG_2 = "DLG_WELCOME_BACK_MSG_2";
		public static readonly LocalizationKey DLG_WELCOME_BACK_MSG_3 = "DLG_WELCOME_BACK_MSG_3";
		public static readonly LocalizationKey YES = "YES";
		public static readonly LocalizationKey NO = "NO";
		public static readonly LocalizationKey DLG_WELCOME_BACK_MSG_4 = "DLG_WELCOME_BACK_MSG_4";
		public static readonly LocalizationKey DLG_WAITING_MSG_1 = "DLG_WAITING_MSG_1";
		public static readonly LocalizationKey DLG_WAITING_MSG_2 = "DLG_WAITING_MSG_2";
		public static readonly LocalizationKey DLG_WAITING_ANS_QUIT = "DLG_WAITING_ANS_QUIT";
		public static readonly LocalizationKey DLG_WAITING_ANS_TRY_AGAIN = "DLG_WAITING_ANS_TRY_AGAIN";
		public static readonly LocalizationKey DLG_NO_GPS_1 = "DLG_NO_GPS_1";
		public static readonly LocalizationKey DLG_NO_GPS_2 = "DLG_NO_GPS_2";
		public static readonly LocalizationKey DLG_NO_CAMERA_1 = "DLG_NO_CAMERA_1";
		public static readonly LocalizationKey DLG_NO_CAMERA_2 = "DLG_NO_CAMERA_2";
		public static readonly LocalizationKey LBL_CORRECT_ANSWER = "LBL_CORRECT_ANSWER";
		public static readonly LocalizationKey LBL_WRONG_ANSWER = "LBL_WRONG_ANSWER";
		public static readonly LocalizationKey LBL_WRONG = "LBL_WRONG";
		public static readonly LocalizationKey LBL_POINTS = "LBL_POINTS";
		public static readonly LocalizationKey BEEHOUSE_DIALOGUE_START_TEXT_1 = "BEEHOUSE_DIALOGUE_START_TEXT_1";
		public static readonly LocalizationKey BEEHOUSE_DIALOGUE_START_TEXT_2 = "BEEHOUSE_DIALOGUE_START_TEXT_2";
		public static readonly LocalizationKey BEEHOUSE_DIALOGUE_START_TEXT_3 = "BEEHOUSE_DIALOGUE_START_TEXT_3";
		public static readonly LocalizationKey BEEHOUSE_DIALOGUE_VERY_VERY_BAD_TEXT_1 = "BEEHOUSE_DIALOGUE_VERY_VERY_BAD_TEXT_1";
		public static readonly LocalizationKey BEEHOUSE_DIALOGUE_VERY_VERY_BAD_TEXT_2 = "BEEHOUSE_DIALOGUE_VERY_VERY_BAD_TEXT_2";
		public static readonly LocalizationKey BEEHOUSE_DIALOGUE_VERY_VERY_BAD_TEXT_3 = "BEEHOUSE_DIALOGUE_VERY_VERY_BAD_TEXT_3";
		public static readonly LocalizationKey BEEHOUSE_DIALOGUE_VERY_BAD_TEXT_1 = "BEEHOUSE_DIALOGUE_VERY_BAD_TEXT_1";
		public static readonly LocalizationKey BEEHOUSE_DIALOGUE_VERY_BAD_TEXT_2 = "BEEHOUSE_DIALOGUE_VERY_BAD_TEXT_2";
		public static readonly LocalizationKey BEEHOUSE_DIALOGUE_VERY_BAD_TEXT_3 = "BEEHOUSE_DIALOGUE_VERY_BAD_TEXT_3";
		public static readonly LocalizationKey BEEHOUSE_DIALOGUE_BAD_TEXT_1 = "BEEHOUSE_DIALOGUE_BAD_TEXT_1";
		public static readonly LocalizationKey BEEHOUSE_DIALOGUE_BAD_TEXT_2 = "BEEHOUSE_DIALOGUE_BAD_TEXT_2";
		public static readonly LocalizationKey BEEHOUSE_DIALOGUE_BAD_TEXT_3 = "BEEHOUSE_DIALOGUE_BAD_TEXT_3";
		public static readonly LocalizationKey BEEHOUSE_DIALOGUE_GOOD_TEXT_1 = "BEEHOUSE_DIALOGUE_GOOD_TEXT_1";
		public static readonly LocalizationKey BEEHOUSE_DIALOGUE_GOOD_TEXT_2 = "BEEHOUSE_DIALOGUE_GOOD_TEXT_2";
		public static readonly LocalizationKey BEEHOUSE_DIALOGUE_GOOD_TEXT_3 = "BEEHOUSE_DIALOGUE_GOOD_TEXT_3";
		public static readonly LocalizationKey BEEHOUSE_DIALOGUE_VERY_GOOD_TEXT_1 = "BEEHOUSE_DIALOGUE_VERY_GOOD_TEXT_1";
		public static readonly LocalizationKey BEEHOUSE_DIALOGUE_VERY_GOOD_TEXT_2 = "BEEHOUSE_DIALOGUE_VERY_GOOD_TEXT_2";
		public static readonly LocalizationKey BEEHOUSE_DIALOGUE_VERY_GOOD_TEXT_3 = "BEEHOUSE_DIALOGUE_VERY_GOOD_TEXT_3";
		public static readonly LocalizationKey STAT_WRONG_ANSWER_COUNT = "STAT_WRONG_ANSWER_COUNT";
		public static readonly LocalizationKey STAT_PLAYTIME_SECONDS = "STAT_PLAYTIME_SECONDS";
		public static readonly LocalizationKey STAT_MINIGAME_TABLE_OBJECT_INTERACTION_COUNT = "STAT_MINIGAME_TABLE_OBJECT_INTERACTION_COUNT";
		public static readonly LocalizationKey STAT_DISTANCE_WALKED_KM = "STAT_DISTANCE_WALKED_KM";
		public static readonly LocalizationKey STAT_SCORE = "STAT_SCORE";
		public static readonly LocalizationKey STAT_TREE_GROWTH_LEVEL = "STAT_TREE_GROWTH_LEVEL";
		public static readonly LocalizationKey STAT_BEEHOUSE_SCORE = "STAT_BEEHOUSE_SCORE";

		/// <summary>
		/// The numbered groups from here on follow the same pattern as the keys above. Each
		/// instance carries its own string, so the order of fields has no effect on lookup, only on
		/// the order in which instances enter ALL during static initialization.
		/// </summary>
		public static readonly LocalizationKey S1_INTRO_DIALOGUE1 = "S1_INTRO_DIALOGUE1";
		public static readonly LocalizationKey S1_INTRO_DIALOGUE2 = "S1_INTRO_DIALOGUE2";
		public static readonly LocalizationKey S1_INTRO_DIALOGUE3 = "S1_INTRO_DIALOGUE3";
		public static readonly LocalizationKey S1_INTRO_DIALOGUE4 = "S1_INTRO_DIALOGUE4";
		public static readonly LocalizationKey S1_INTRO_DIALOGUE5 = "S1_INTRO_DIALOGUE5";
		public static readonly LocalizationKey S1_INTRO_DIALOGUE6 = "S1_INTRO_DIALOGUE6";
		public static readonly LocalizationKey S1_INTRO_DIALOGUE7 = "S1_INTRO_DIALOGUE7";
		public static readonly LocalizationKey S1_Q1_T = "S1_Q1_T";
		public static readonly LocalizationKey S1_Q1 = "S1_Q1";
		public static readonly LocalizationKey S1_Q1_A1_C = "S1_Q1_A1_C";
		public static readonly LocalizationKey S1_Q1_A1_REACTION1 = "S1_Q1_A1_REACTION1";
		public static readonly LocalizationKey S1_Q1_A1_REACTION2 = "S1_Q1_A1_REACTION2";
		public static readonly LocalizationKey S1_Q1_A2 = "S1_Q1_A2";
		public static readonly LocalizationKey S1_Q1_A2_REACTION = "S1_Q1_A2_REACTION";
		public static readonly LocalizationKey S1_Q1_A3 = "S1_Q1_A3";
		public static readonly LocalizationKey S1_Q1_A3_REACTION = "S1_Q1_A3_REACTION";
		public static readonly LocalizationKey S1_Q2_T = "S1_Q2_T";
		public static readonly LocalizationKey S1_Q2 = "S1_Q2";
		public static readonly LocalizationKey S1_Q2_A1 = "S1_Q2_A1";
		public static readonly LocalizationKey S1_Q2_A2_C = "S1_Q2_A2_C";
		public static readonly LocalizationKey S1_Q2_A2_REACTION = "S1_Q2_A2_REACTION";
		public static readonly LocalizationKey S1_Q2_A3 = "S1_Q2_A3";
		public static readonly LocalizationKey S1_Q2_A3_REACTION = "S1_Q2_A3_REACTION";
		public static readonly LocalizationKey S1_Q2_A4 = "S1_Q2_A4";
		public static readonly LocalizationKey S1_AT2 = "S1_AT2";
		public static readonly LocalizationKey S1_Q3_T = "S1_Q3_T";
		public static readonly LocalizationKey S1_Q3 = "S1_Q3";
		public static readonly LocalizationKey S1_Q3_A1 = "S1_Q3_A1";
		public static readonly LocalizationKey S1_Q3_A2 = "S1_Q3_A2";
		public static readonly LocalizationKey S1_Q3_A3_C = "S1_Q3_A3_C";
		public static readonly LocalizationKey S1_Q4_T = "S1_Q4_T";
		public static readonly LocalizationKey S1_Q4 = "S1_Q4";
		public static readonly LocalizationKey S1_Q4_A1_C = "S1_Q4_A1_C";
		public static readonly LocalizationKey S1_Q4_A2_C = "S1_Q4_A2_C";
		public static readonly LocalizationKey S1_Q4_A3_C = "S1_Q4_A3_C";
		public static readonly LocalizationKey S1_Q4_A4_C = "S1_Q4_A4_C";
		public static readonly LocalizationKey S1_Q4_A5_C = "S1_Q4_A5_C";
		public static readonly LocalizationKey S1_Q4_A6_C = "S1_Q4_A6_C";
		public static readonly LocalizationKey S1_Q4_A7 = "S1_Q4_A7";
		public static readonly LocalizationKey S1_AT1 = "S1_AT1";
		public static readonly LocalizationKey S1_OUTRO_DIALOGUE1 = "S1_OUTRO_DIALOGUE1";
		public static readonly LocalizationKey S1_OUTRO_DIALOGUE2 = "S1_OUTRO_DIALOGUE2";
		public static readonly LocalizationKey S1_OUTRO_DIALOGUE3 = "S1_OUTRO_DIALOGUE3";
		public static readonly LocalizationKey S1_OUTRO_DIALOGUE4 = "S1_OUTRO_DIALOGUE4";

		public static readonly LocalizationKey S2_INTRO_DIALOGUE1 = "S2_INTRO_DIALOGUE1";
		public static readonly LocalizationKey S2_Q1_T = "S2_Q1_T";
		public static readonly LocalizationKey S2_Q1 = "S2_Q1";
		public static readonly LocalizationKey S2_Q1_A1_C = "S2_Q1_A1_C";
		public static readonly LocalizationKey S2_Q1_A2_C = "S2_Q1_A2_C";
		public static readonly LocalizationKey S2_Q1_A3 = "S2_Q1_A3";
		public static readonly LocalizationKey S2_Q1_A3_REACTION = "S2_Q1_A3_REACTION";
		public static readonly LocalizationKey S2_Q2_T = "S2_Q2_T";
		public static readonly LocalizationKey S2_Q2 = "S2_Q2";
		public static readonly LocalizationKey S2_Q2_A1 = "S2_Q2_A1";
		public static readonly LocalizationKey S2_Q2_A1_REACTION = "S2_Q2_A1_REACTION";
		public static readonly LocalizationKey S2_Q2_A2_C = "S2_Q2_A2_C";
		public static readonly LocalizationKey S2_Q2_A2_REACTION1 = "S2_Q2_A2_REACTION1";
		public static readonly LocalizationKey S2_Q2_A2_REACTION2 = "S2_Q2_A2_REACTION2";
		public static readonly LocalizationKey S2_Q2_A3 = "S2_Q2_A3";
		public static readonly LocalizationKey S2_Q2_A3_REACTION = "S2_Q2_A3_REACTION";
		public static readonly LocalizationKey S2_Q2_A4 = "S2_Q2_A4";
		public static readonly LocalizationKey S2_Q2_A4_REACTION = "S2_Q2_A4_REACTION";
		public static readonly LocalizationKey S2_AT3 = "S2_AT3";
		public static readonly LocalizationKey S2_AT_1 = "S2_AT_1";
		public static readonly LocalizationKey S2_AT_2 = "S2_AT_2";
		public static readonly LocalizationKey S2_AT_3 = "S2_AT_3";
		public static readonly LocalizationKey S2_AT_4 = "S2_AT_4";
		public static readonly LocalizationKey S2_OUTRO_DIALOGUE1 = "S2_OUTRO_DIALOGUE1";
		public static readonly LocalizationKey S2_OUTRO_DIALOGUE2 = "S2_OUTRO_DIALOGUE2";

		public static readonly LocalizationKey S3_INTRO_DIALOGUE1 = "S3_INTRO_DIALOGUE1";
		public static readonly LocalizationKey S3_INTRO_DIALOGUE2 = "S3_INTRO_DIALOGUE2";
		public static readonly LocalizationKey S3_INTRO_DIALOGUE3 = "S3_INTRO_DIALOGUE3";
		public static readonly LocalizationKey S3_INTRO_DIALOGUE4 = "S3_INTRO_DIALOGUE4";
		public static readonly LocalizationKey S3_INTRO_DIALOGUE5 = "S3_INTRO_DIALOGUE5";
		public static readonly LocalizationKey S3_Q1_T = "S3_Q1_T";
		public static readonly LocalizationKey S3_Q1 = "S3_Q1";
		public static readonly LocalizationKey S3_Q1_A1_C = "S3_Q1_A1_C";
		public static readonly LocalizationKey S3_Q1_A1_REACTION = "S3_Q1_A1_REACTION";
		public static readonly LocalizationKey S3_Q1_A2_C = "S3_Q1_A2_C";
		public static readonly LocalizationKey S3_Q1_A2_REACTION1 = "S3_Q1_A2_REACTION1";
		public static readonly LocalizationKey S3_Q1_A2_REACTION2 = "S3_Q1_A2_REACTION2";
		public static readonly LocalizationKey S3_Q1_A3 = "S3_Q1_A3";
		public static readonly LocalizationKey S3_Q1_A3_REACTION = "S3_Q1_A3_REACTION";
		public static readonly LocalizationKey S3_Q1_A4 = "S3_Q1_A4";
		public static readonly LocalizationKey S3_Q1_A4_REACTION = "S3_Q1_A4_REACTION";
		public static readonly LocalizationKey S3_Q2_T = "S3_Q2_T";
		public static readonly LocalizationKey S3_Q2 = "S3_Q2";
		public static readonly LocalizationKey S3_Q2_A1 = "S3_Q2_A1";
		public static readonly LocalizationKey S3_Q2_A2 = "S3_Q2_A2";
		public static readonly LocalizationKey S3_Q2_A3 = "S3_Q2_A3";
		public static readonly LocalizationKey S3_Q2_A4_C = "S3_Q2_A4_C";
		public static readonly LocalizationKey S3_AT1 = "S3_AT1";
		public static readonly LocalizationKey S3_AT2 = "S3_AT2";
		public static readonly LocalizationKey S3_AT3 = "S3_AT3";
		public static readonly LocalizationKey S3_AT4 = "S3_AT4";
		public static readonly LocalizationKey S3_AT5 = "S3_AT5";
		public static readonly LocalizationKey S3_OUTRO_DIALOGUE1 = "S3_OUTRO_DIALOGUE1";
		public static readonly LocalizationKey S3_OUTRO_DIALOGUE2 = "S3_OUTRO_DIALOGUE2";
		public static readonly LocalizationKey S3_OUTRO_DIALOGUE3 = "S3_OUTRO_DIALOGUE3";

		public static readonly LocalizationKey S4_INTRO_DIALOGUE1 = "S4_INTRO_DIALOGUE1";
		public static readonly LocalizationKey S4_INTRO_DIALOGUE2 = "S4_INTRO_DIALOGUE2";
		public static readonly LocalizationKey S4_INTRO_DIALOGUE3 = "S4_INTRO_DIALOGUE3";
		public static readonly LocalizationKey S4_INTRO_DIALOGUE4 = "S4_INTRO_DIALOGUE4";
		public static readonly LocalizationKey S4_INTRO_DIALOGUE5 = "S4_INTRO_DIALOGUE5";
		public static readonly LocalizationKey S4_AT1 = "S4_AT1";
		public static readonly LocalizationKey S4_AT2 = "S4_AT2";
		public static readonly LocalizationKey S4_Q1_T = "S4_Q1_T";
		public static readonly LocalizationKey S4_Q1 = "S4_Q1";
		public static readonly LocalizationKey S4_Q1_A1 = "S4_Q1_A1";
		public static readonly LocalizationKey S4_Q1_A1_REACTION = "S4_Q1_A1_REACTION";
		public static readonly LocalizationKey S4_Q1_A2 = "S4_Q1_A2";
		public static readonly LocalizationKey S4_Q1_A2_REACTION = "S4_Q1_A2_REACTION";
		public static readonly LocalizationKey S4_Q1_A3_C = "S4_Q1_A3_C";
		public static readonly LocalizationKey S4_Q1_A3_REACTION = "S4_Q1_A3_REACTION";
		public static readonly LocalizationKey S4_Q1_A4 = "S4_Q1_A4";
		public static readonly LocalizationKey S4_Q1_A4_REACTION = "S4_Q1_A4_REACTION";
		public static readonly LocalizationKey S4_Q1_A5_C = "S4_Q1_A5_C";
		public static readonly LocalizationKey S4_Q1_A6_C = "S4_Q1_A6_C";
		public static readonly LocalizationKey S4_AT15 = "S4_AT15";
		public static readonly LocalizationKey S4_AT3 = "S4_AT3";
		public static readonly LocalizationKey S4_AT4 = "S4_AT4";
		public static readonly LocalizationKey S4_AT5 = "S4_AT5";
		public static readonly LocalizationKey S4_AT6 = "S4_AT6";
		public static readonly LocalizationKey S4_AT7 = "S4_AT7";
		public static readonly LocalizationKey S4_AT8 = "S4_AT8";
		public static readonly LocalizationKey S4_AT9 = "S4_AT9";
		public static readonly LocalizationKey S4_AT10 = "S4_AT10";
		public static readonly LocalizationKey S4_AT11 = "S4_AT11";
		public static readonly LocalizationKey S4_AT12 = "S4_AT12";
		public static readonly LocalizationKey S4_AT13 = "S4_AT13";
		public static readonly LocalizationKey S4_AT14 = "S4_AT14";
		public static readonly LocalizationKey S4_OUTRO_DIALOGUE1 = "S4_OUTRO_DIALOGUE1";
		public static readonly LocalizationKey S4_OUTRO_DIALOGUE2 = "S4_OUTRO_DIALOGUE2";
		public static readonly LocalizationKey S4_OUTRO_DIALOGUE3 = "S4_OUTRO_DIALOGUE3";

		public static readonly LocalizationKey S5_INTRO_DIALOGUE1 = "S5_INTRO_DIALOGUE1";
		public static readonly LocalizationKey S5_INTRO_DIALOGUE2 = "S5_INTRO_DIALOGUE2";
		public static readonly LocalizationKey S5_INTRO_DIALOGUE3 = "S5_INTRO_DIALOGUE3";
		public static readonly LocalizationKey S5_INTRO_DIALOGUE4 = "S5_INTRO_DIALOGUE4";
		public static readonly LocalizationKey S5_Q1_T = "S5_Q1_T";
		public static readonly LocalizationKey S5_Q1 = "S5_Q1";
		public static readonly LocalizationKey S5_Q1_A1_C = "S5_Q1_A1_C";
		public static readonly LocalizationKey S5_Q1_A2 = "S5_Q1_A2";
		public static readonly LocalizationKey S5_Q1_A3 = "S5_Q1_A3";
		public static readonly LocalizationKey S5_AT1 = "S5_AT1";
		public static readonly LocalizationKey S5_Q1_DYK1 = "S5_Q1_DYK1";
		public static readonly LocalizationKey S5_AT2 = "S5_AT2";
		public static readonly LocalizationKey S5_AT3 = "S5_AT3";
		public static readonly LocalizationKey S5_AT4 = "S5_AT4";
		public static readonly LocalizationKey S5_AT5 = "S5_AT5";
		public static readonly LocalizationKey S5_Q2 = "S5_Q2";
		public static readonly LocalizationKey S5_Q2_A1 = "S5_Q2_A1";
		public static readonly LocalizationKey S5_Q2_A1_REACTION = "S5_Q2_A1_REACTION";
		public static readonly LocalizationKey S5_Q2_A2_C = "S5_Q2_A2_C";
		public static readonly LocalizationKey S5_Q2_A3_C = "S5_Q2_A3_C";
		public static readonly LocalizationKey S5_Q2_A4 = "S5_Q2_A4";
		public static readonly LocalizationKey S5_Q2_A4_REACTION = "S5_Q2_A4_REACTION";
		public static readonly LocalizationKey S5_Q2_A5 = "S5_Q2_A5";
		public static readonly LocalizationKey S5_Q2_A5_REACTION = "S5_Q2_A5_REACTION";
		public static readonly LocalizationKey S5_Q2_A6_C = "S5_Q2_A6_C";

		public static readonly LocalizationKey S6_INTRO_DIALOGUE1 = "S6_INTRO_DIALOGUE1";
		public static readonly LocalizationKey S6_INTRO_DIALOGUE2 = "S6_INTRO_DIALOGUE2";
		public static readonly LocalizationKey S6_INTRO_DIALOGUE3 = "S6_INTRO_DIALOGUE3";
		public static readonly LocalizationKey S6_AT1 = "S6_AT1";
		public static readonly LocalizationKey S6_AT2 = "S6_AT2";
		public static readonly LocalizationKey S6_AT3 = "S6_AT3";
		public static readonly LocalizationKey S6_AT4 = "S6_AT4";
		public static readonly LocalizationKey S6_AT5 = "S6_AT5";
		public static readonly LocalizationKey S6_AT6 = "S6_AT6";
		public static readonly LocalizationKey S6_AT7 = "S6_AT7";
		public static readonly LocalizationKey S6_AT8 = "S6_AT8";
		public static readonly LocalizationKey S6_AT9 = "S6_AT9";
		public static readonly LocalizationKey S6_AT10 = "S6_AT10";
		public static readonly LocalizationKey S6_AT11 = "S6_AT11";
		public static readonly LocalizationKey S6_AT12 = "S6_AT12";
		public static readonly LocalizationKey S6_AT13 = "S6_AT13";
		public static readonly LocalizationKey S6_AT14 = "S6_AT14";
		public static readonly LocalizationKey S6_Q1_T = "S6_Q1_T";
		public static readonly LocalizationKey S6_Q1 = "S6_Q1";
		public static readonly LocalizationKey S6_Q1_A1 = "S6_Q1_A1";
		public static readonly LocalizationKey S6_Q1_A1_REACTION = "S6_Q1_A1_REACTION";
		public static readonly LocalizationKey S6_Q1_A2_C = "S6_Q1_A2_C";
		public static readonly LocalizationKey S6_Q1_A3_C = "S6_Q1_A3_C";
		public static readonly LocalizationKey S6_Q2_T = "S6_Q2_T";
		public static readonly LocalizationKey S6_Q2 = "S6_Q2";
		public static readonly LocalizationKey S6_Q2_A1 = "S6_Q2_A1";
		public static readonly LocalizationKey S6_Q2_A2_C = "S6_Q2_A2_C";
		public static readonly LocalizationKey S6_Q2_A2_C_REACTION = "S6_Q2_A2_C_REACTION";
		public static readonly LocalizationKey S6_Q2_A3 = "S6_Q2_A3";
		public static readonly LocalizationKey S6_Q3_T = "S6_Q3_T";
		public static readonly LocalizationKey S6_Q3 = "S6_Q3";
		public static readonly LocalizationKey S6_Q3_A1 = "S6_Q3_A1";
		public static readonly LocalizationKey S6_Q3_A2_C = "S6_Q3_A2_C";
		public static readonly LocalizationKey S6_Q3_A2_C_REACTION = "S6_Q3_A2_C_REACTION";
		public static readonly LocalizationKey S6_OUTRO_DIALOGUE1 = "S6_OUTRO_DIALOGUE1";
		public static readonly LocalizationKey S6_OUTRO_DIALOGUE2 = "S6_OUTRO_DIALOGUE2";

		public static readonly LocalizationKey S7_INTRO_DIALOGUE1 = "S7_INTRO_DIALOGUE1";
		public static readonly LocalizationKey S7_INTRO_DIALOGUE2 = "S7_INTRO_DIALOGUE2";
		public static readonly LocalizationKey S7_INTRO_DIALOGUE3 = "S7_INTRO_DIALOGUE3";
		public static readonly LocalizationKey S7_INTRO_DIALOGUE4 = "S7_INTRO_DIALOGUE4";
		public static readonly LocalizationKey S7_INTRO_DIALOGUE5 = "S7_INTRO_DIALOGUE5";
		public static readonly LocalizationKey S7_Q1_T = "S7_Q1_T";
		public static readonly LocalizationKey S7_Q1 = "S7_Q1";
		public static readonly LocalizationKey S7_Q1_A1_C = "S7_Q1_A1_C";
		public static readonly LocalizationKey S7_Q1_A2_C = "S7_Q1_A2_C";
		public static readonly LocalizationKey S7_Q1_A3_C = "S7_Q1_A3_C";
		public static readonly LocalizationKey S7_Q1_A4_C = "S7_Q1_A4_C";
		public static readonly LocalizationKey S7_Q1_A5_C = "S7_Q1_A5_C";
		public static readonly LocalizationKey S7_Q1_A6_C = "S7_Q1_A6_C";
		public static readonly LocalizationKey S7_Q1_A7_C = "S7_Q1_A7_C";
		public static readonly LocalizationKey S7_Q1_DYK1 = "S7_Q1_DYK1";
		public static readonly LocalizationKey S7_Q2_T = "S7_Q2_T";
		public static readonly LocalizationKey S7_Q2 = "S7_Q2";
		public static readonly LocalizationKey S7_Q2_A1 = "S7_Q2_A1";
		public static readonly LocalizationKey S7_Q2_A2 = "S7_Q2_A2";
		public static readonly LocalizationKey S7_Q2_A3 = "S7_Q2_A3";
		public static readonly LocalizationKey S7_Q2_A4 = "S7_Q2_A4";
		public static readonly LocalizationKey S7_Q2_A5 = "S7_Q2_A5";
		public static readonly LocalizationKey S7_Q2_A6 = "S7_Q2_A6";
		public static readonly LocalizationKey S7_Q2_A7_C = "S7_Q2_A7_C";
		public static readonly LocalizationKey S7_Q2_A8 = "S7_Q2_A8";
		public static readonly LocalizationKey S7_Q2_A9 = "S7_Q2_A9";
		public static readonly LocalizationKey S7_AT1 = "S7_AT1";
		public static readonly LocalizationKey S7_Q3_T = "S7_Q3_T";
		public static readonly LocalizationKey S7_Q3 = "S7_Q3";
		public static readonly LocalizationKey S7_Q3_A1_C = "S7_Q3_A1_C";
		public static readonly LocalizationKey S7_Q3_A2_C = "S7_Q3_A2_C";
		public static readonly LocalizationKey S7_Q3_A3_C = "S7_Q3_A3_C";
		public static readonly LocalizationKey S7_Q3_A4 = "S7_Q3_A4";
		public static readonly LocalizationKey S7_Q3_A5 = "S7_Q3_A5";
		public static readonly LocalizationKey S7_Q3_A6_C = "S7_Q3_A6_C";
		public static readonly LocalizationKey S7_OUTRO_DIALOGUE1 = "S7_OUTRO_DIALOGUE1";
		public static readonly LocalizationKey S7_OUTRO_DIALOGUE2 = "S7_OUTRO_DIALOGUE2";

		public static readonly LocalizationKey S8_INTRO_DIALOGUE1 = "S8_INTRO_DIALOGUE1";
		public static readonly LocalizationKey S8_INTRO_DIALOGUE2 = "S8_INTRO_DIALOGUE2";
		public static readonly LocalizationKey S8_INTRO_DIALOGUE3 = "S8_INTRO_DIALOGUE3";
		public static readonly LocalizationKey S8_Q1_T = "S8_Q1_T";
		public static readonly LocalizationKey S8_Q1 = "S8_Q1";
		public static readonly LocalizationKey S8_Q1_A1 = "S8_Q1_A1";
		public static readonly LocalizationKey S8_Q1_A2 = "S8_Q1_A2";
		public static readonly LocalizationKey S8_Q1_A3_C = "S8_Q1_A3_C";
		public static readonly LocalizationKey S8_Q1_A3_REACTION1 = "S8_Q1_A3_REACTION1";
		public static readonly LocalizationKey S8_Q1_A3_REACTION2 = "S8_Q1_A3_REACTION2";
		public static readonly LocalizationKey S8_Q1_A4_C = "S8_Q1_A4_C";
		public static readonly LocalizationKey S8_Q1_A4_REACTION1 = "S8_Q1_A4_REACTION1";
		public static readonly LocalizationKey S8_Q1_A4_REACTION2 = "S8_Q1_A4_REACTION2";
		public static readonly LocalizationKey S8_Q1_A5 = "S8_Q1_A5";
		public static readonly LocalizationKey S8_AT1 = "S8_AT1";
		public static readonly LocalizationKey S8_AT2 = "S8_AT2";
		public static readonly LocalizationKey S8_AT3 = "S8_AT3";
		public static readonly LocalizationKey S8_OUTRO_DIALOGUE1 = "S8_OUTRO_DIALOGUE1";
		public static readonly LocalizationKey S8_OUTRO_DIALOGUE2 = "S8_OUTRO_DIALOGUE2";
		public static readonly LocalizationKey S8_OUTRO_DIALOGUE3 = "S8_OUTRO_DIALOGUE3";
		public static readonly LocalizationKey S8_OUTRO_DIALOGUE4 = "S8_OUTRO_DIALOGUE4";

		public static readonly LocalizationKey GENERIC_REACTION_NEGATIVE_1_1 = "GENERIC_REACTION_NEGATIVE_1_1";
		public static readonly LocalizationKey GENERIC_REACTION_NEGATIVE_2_1 = "GENERIC_REACTION_NEGATIVE_2_1";
		public static readonly LocalizationKey GENERIC_REACTION_NEGATIVE_3_1 = "GENERIC_REACTION_NEGATIVE_3_1";
		public static readonly LocalizationKey GENERIC_REACTION_POSITIVE_1_1 = "GENERIC_REACTION_POSITIVE_1_1";
		public static readonly LocalizationKey GENERIC_REACTION_POSITIVE_2_1 = "GENERIC_REACTION_POSITIVE_2_1";
		public static readonly LocalizationKey GENERIC_REACTION_POSITIVE_3_1 = "GENERIC_REACTION_POSITIVE_3_1";

		public static readonly LocalizationKey BEE_VISION_LABEL = "BEE_VISION_LABEL";
		public static readonly LocalizationKey BEE_VISION_INTRO = "BEE_VISION_INTRO";
		public static readonly LocalizationKey PANO_VIEW_LABEL = "PANO_VIEW_LABEL";
		public static readonly LocalizationKey PANO_VIEW_INTRO = "PANO_VIEW_INTRO";
		public static readonly LocalizationKey IMPRINT_HEADER = "IMPRINT_HEADER";
		public static readonly LocalizationKey IMPRINT_BODY = "IMPRINT_BODY";

		public static readonly LocalizationKey PLACEHOLDER = "PLACEHOLDER";

		
		/// <summary>
		/// Prefix of the text GetTranslation returns when LocalizationManager has no term with this
		/// key at all. The returned string also carries the key and the language code, so the gap
		/// shows up on screen instead of as an exception.
		/// </summary>
		private const string KEY_NOT_FOUND = "MISSING_KEY";
		/// <summary>
		/// Prefix returned when the term exists but its text for the current language is null or
		/// empty after placeholder formatting.
		/// </summary>
		private const string TRANSLATION_NOT_FOUND = "MISSING_TRANSLATION";
		/// <summary>
		/// Fallback code that SetLanguage uses when the requested code maps to no language,
		/// including the default empty argument.
		/// </summary>
		private const string DEFAULT_LANGUAGE_CODE = "en";
		/// <summary>
		/// Path relative to a Resources folder, as Resources.Load expects, with no file extension.
		/// The full name is this prefix, then the language code, an underscore and the key, for
		/// example "Sounds/Localized/en_APP_TITLE" for APP_TITLE while the code is "en".
		/// </summary>
		private const string SOUND_CLIP_BASE_PATH = "Sounds/Localized/";
		/// <summary>
		/// This set has no initializer on purpose. Static field initializers run in textual order,
		/// so an initializer here would run after all the key fields above and replace the set they
		/// had already filled. Instead, the constructor creates the set on first use. Equals and
		/// GetHashCode are not overridden, so entries are compared by reference, and two instances
		/// with the same key string are separate entries.
		/// </summary>
		private static HashSet<LocalizationKey> ALL;
		/// <summary>
		/// Term name, fixed at construction. It is used unchanged for the translation lookup and
		/// the audio file name.
		/// </summary>
		private readonly string key;
		/// <summary>
		/// Optional nested keys whose translations fill the {0}, {1} and later slots of this key's
		/// text, in array order. When this is null, GetTranslation does no formatting.
		/// </summary>
		private readonly LocalizationKey[] placeholders;
		/// <summary>
		/// Language code in effect the last time TryGetSoundClip looked in Resources. It starts as
		/// null, so the first call always loads.
		/// </summary>
		private string lastQueriedLanguage;
		/// <summary>
		/// Clip cached for lastQueriedLanguage. It stays null when no asset exists for that
		/// language, so a missing clip is remembered and Resources is not searched again until the
		/// language changes.
		/// </summary>
		private SoundClip soundClip;

		/// <param name="key">Tag.</param>
		public LocalizationKey(string key, LocalizationKey[] placeholders=null) {
			// The key and placeholders are stored exactly as given. A null key is accepted here
			// and only shows up later as a lookup failure in GetTranslation.
			this.key = key;
			this.placeholders = placeholders;
			// This lazy creation is what keeps registration working during static initialization,
			// because the first key field is constructed before any other static state of the
			// class exists.
			if(LocalizationKey.ALL == null) {
				LocalizationKey.ALL = new HashSet<LocalizationKey>();
			}
			// Every construction adds a new entry, including each one made at run time through the
			// implicit string conversion, since HashSet compares by reference here.
			LocalizationKey.ALL.Add(this);
		}

		/// <summary>
		/// Returns the raw term name, not its translation. Use this when the identifier itself is
		/// needed, for example to build a path or to log, because converting the key to string
		/// translates it.
		/// </summary>
		public string Key {
			get {
				return key;
			}
		}

		/// <summary>
		/// Switches the global I2 language that every key reads. Call it before reading
		/// translations or clips that must be in the new language. Instances keep no copy of the
		/// text, so the next GetTranslation call on any key reflects the change immediately.
		/// </summary>
		public static void SetLanguage(string languageCode="") {
			// Maps a code such as "en" to the language identifier that
			// LocalizationManager.CurrentLanguage expects. An empty identifier means the code is
			// empty or not among the plugin's languages.
			string languageIdentifier = LocalizationManager.GetLanguageFromCode(languageCode);
			// Both an unknown code and the default empty argument take this branch and fall back
			// to the identifier for "en". For example, SetLanguage() with no argument ends up
			// selecting whatever language the plugin maps "en" to.
			if (string.IsNullOrEmpty(languageIdentifier)) {
				languageIdentifier = LocalizationManager.GetLanguageFromCode(DEFAULT_LANGUAGE_CODE);
			}

			// Assigning this changes the state that GetTranslation and TryGetSoundClip read
			// through CurrentLanguageCode, which is why those methods pick up the change without
			// being told.
			LocalizationManager.CurrentLanguage = languageIdentifier;

			// Logs the resulting language name and code after the assignment, reading them back
			// from the manager. The color tags are Unity console rich text and only affect how the
			// line is displayed.
			Debug.Log("<color=green>I2Language: "+ LocalizationManager.CurrentLanguage + " / " + LocalizationManager.CurrentLanguageCode+"</color>");
		}

		/// <summary>
		/// Resolves the key against the current language on every call, with no caching. It returns
		/// either the trimmed translation, a TRANSLATION_NOT_FOUND marker, or a KEY_NOT_FOUND
		/// marker, so callers always get a non-null string to display.
		/// </summary>
		public string GetTranslation() {
			// The local copy shadows the field of the same name. Both the lookup and the two
			// marker messages below use this value.
			string key = this.key;
			string translation = string.Empty;
			// The language code is read once, before the lookup, and is used only inside the
			// marker strings. It does not influence which translation is fetched.
			string language = LocalizationManager.CurrentLanguageCode;
			// TryGetTermTranslation is called with false as its third argument. It reports whether
			// the term exists at all, and a true result can still come with empty text, which is
			// handled further down.
			if (LocalizationManager.TryGetTermTranslation(key, out translation,false)) {
				// This runs only for keys built with placeholders. Each nested key is translated
				// recursively through the same method, so a nested key that is missing contributes
				// its own marker text rather than failing. For example, text "Score: {0}" with
				// placeholders [STAT_SCORE] becomes "Score: " followed by the translation of
				// STAT_SCORE. A slot index of at least the array length makes string.Format throw
				// a FormatException, as does a null translation here.
				if(placeholders != null) {
					translation = string.Format(translation, System.Array.ConvertAll(placeholders, nested => (object)nested.GetTranslation()));
				}

				// The emptiness check comes after formatting. A term that exists but has empty
				// text for this language yields, for example, "MISSING_TRANSLATION (Key: BACK,
				// Lan: de)" while the code is "de". Text made only of whitespace passes this check
				// and then trims to an empty string.
				if (string.IsNullOrEmpty(translation)) {
					return TRANSLATION_NOT_FOUND + " (Key: " + key + ", Lan: " + language + ")";
				}
				// Trimming removes leading and trailing whitespace, including whitespace that came
				// in from the placeholders. It happens after formatting, so spaces inside the text
				// next to a slot are kept.
				translation = translation.Trim();
				return translation;
			}else {
				// Returned when the term does not exist at all. For example, "MISSING_KEY (Key:
				// APP_TITLE, Lan: en)" appears if APP_TITLE has no term in the source.
				return KEY_NOT_FOUND + " (Key: " + key + ", Lan: " + language + ")";
			}
		}

		/// <summary>
		/// Returns true and a clip when an audio asset named after the current language code and
		/// this key exists in Resources. Otherwise it returns false with a null clip. The result is
		/// cached per instance and reused until the language code differs from the one seen on the
		/// previous call.
		/// </summary>
		public bool TryGetSoundClip(out SoundClip outSoundClip) {
			// Read on every call, so a SetLanguage call between two calls is detected here without
			// any notification.
			string currentLnaguageCode = LocalizationManager.CurrentLanguageCode;
			// On the first call lastQueriedLanguage is null, so loading always happens. After
			// that, a repeated call in the same language returns the cached result, including a
			// cached absence, without touching Resources.
			if(currentLnaguageCode != this.lastQueriedLanguage) {
				// For example, key S1_Q1 with language code "de" gives
				// "Sounds/Localized/de_S1_Q1". The key is inserted verbatim, so this name must
				// match the asset's file name exactly.
				string soundClipAssetPath = SOUND_CLIP_BASE_PATH + currentLnaguageCode + "_" + this.key;
				// Resources.Load returns null when no asset of type AudioClip exists at that path.
				// That null is the case the branch below leaves as "no clip".
				AudioClip audioClip = Resources.Load<AudioClip>(soundClipAssetPath);
				// The language is recorded whether or not the load succeeded, so a missing clip is
				// not searched for again until the language changes.
				this.lastQueriedLanguage = currentLnaguageCode;
				// Clearing the cache before the null check ensures that a clip loaded for the
				// previous language is never returned for a language that has no asset of its own.
				this.soundClip = null;
				if(audioClip != null) {
					this.soundClip = new SoundClip(audioClip);
				}
			}

			// The out value is assigned on every path, as C# requires, and it is null exactly when
			// the method returns false.
			outSoundClip = this.soundClip;
			if(this.soundClip != null) {
				return true;
			}
			return false;

		}

		/// <summary>
		/// Describes the key, not the translation. For example, APP_TITLE prints "[LocalizationKey:
		/// Key=APP_TITLE]", which makes this output useful in logs even when no translation is
		/// available.
		/// </summary>
		public override string ToString () {
			return string.Format ("[LocalizationKey: Key={0}]", this.Key);
		}

		/// <summary>
		/// Translates on every conversion, so a key assigned to a string variable or passed as a
		/// string argument yields text in the language that is current at that moment. A null key
		/// makes this throw a NullReferenceException.
		/// </summary>
		public static implicit operator string(LocalizationKey key) {
			return key.GetTranslation ();
		}

		/// <summary>
		/// Builds a new instance for each conversion with no placeholders, and the constructor adds
		/// it to ALL. This is how every static field above is created from its literal.
		/// </summary>
		public static implicit operator LocalizationKey(string key ) {
			return new LocalizationKey(key);
		}
	}
}
